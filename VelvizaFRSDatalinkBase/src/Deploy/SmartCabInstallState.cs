namespace Velviza.FRS.Datalink.Base.Deploy
{
    /// <summary>
    /// The smart cab install state.
    /// </summary>
    public enum SmartCabInstallState
    {
        /// <summary>
        /// The none.
        /// </summary>
        None, 

        /// <summary>
        /// The installed.
        /// </summary>
        Installed, 

        /// <summary>
        /// The installing.
        /// </summary>
        Installing, 

        /// <summary>
        /// The error.
        /// </summary>
        Error
    }
}
