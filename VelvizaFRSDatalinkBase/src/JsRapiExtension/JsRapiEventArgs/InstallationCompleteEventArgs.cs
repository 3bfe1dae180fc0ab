/*
 * Event data carrying a display name and a short progress step.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.JsRapiEventArgs
{
    public class InstallationCompleteEventArgs : EventArgs
    {
        public string DisplayName { get; set; }
        public short ProgressStep { get; set; }
    }
}
