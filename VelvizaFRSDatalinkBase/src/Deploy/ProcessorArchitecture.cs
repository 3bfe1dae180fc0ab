namespace Velviza.FRS.Datalink.Base.Deploy
{
    /// <summary>
    /// The processor architecture.
    /// </summary>
    public enum ProcessorArchitecture
    {
        /// <summary>
        /// The arm v 4.
        /// </summary>
        ArmV4, 

        /// <summary>
        /// The arm v 4 i.
        /// </summary>
        ArmV4I, 

        /// <summary>
        /// The mips ii.
        /// </summary>
        MipsII, 

        /// <summary>
        /// The mips iv.
        /// </summary>
        MipsIV, 

        /// <summary>
        /// The sh 4.
        /// </summary>
        SH4, 

        /// <summary>
        /// The x 86.
        /// </summary>
        X86
    }
}
