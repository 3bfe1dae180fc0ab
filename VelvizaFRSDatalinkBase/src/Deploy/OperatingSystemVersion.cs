namespace Velviza.FRS.Datalink.Base.Deploy
{
    using System;

    /// <summary>
    /// Enum for Operating System Versions.
    /// </summary>
    public enum OperatingSystemVersion
    {
        /// <summary>
        /// The pocket pc.
        /// </summary>
        PocketPc, 

        /// <summary>
        /// The windows mobile.
        /// </summary>
        WindowsMobile, 

        /// <summary>
        /// The windows ce.
        /// </summary>
        WindowsCe
    }
}
