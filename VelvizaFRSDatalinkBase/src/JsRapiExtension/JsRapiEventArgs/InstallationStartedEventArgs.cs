/*
 * Event data for an installation start: display name, progress step and whether to prompt the
 * user.
 */
using System;

namespace Velviza.FRS.Datalink.Base.JsRapiExtension.JsRapiEventArgs
{
   public class InstallationStartedEventArgs : EventArgs
   {
      public string DisplayName { get; set; }
      public short ProgressStep { get; set; }
      public bool PromptUser { get; set; }
   }
}
