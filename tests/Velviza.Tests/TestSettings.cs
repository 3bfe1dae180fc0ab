// The parts share process-wide state (ErrorLogger, SystemData, FrsDatabase, environment variables such as
// XDG_CONFIG_HOME and RAPI_DEVICE_FOLDER), so the test collections run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
