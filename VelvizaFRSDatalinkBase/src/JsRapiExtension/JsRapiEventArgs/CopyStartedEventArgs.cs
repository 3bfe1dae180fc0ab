namespace Velviza.FRS.Datalink.Base.JsRapiExtension.JsRapiEventArgs
{
    using System;

    /// <summary>
    /// The copyt file started event args.
    /// </summary>
    public class CopyStartedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        /// <value>
        /// The display name.
        /// </value>
        public string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the progress step.
        /// </summary>
        /// <value>
        /// The progress step.
        /// </value>
        public short ProgressStep { get; set; }
    }
}
