using System;

namespace Velviza.FRS.Datalink.Base.SeldaRiotension.JsRapiEventArgs
{
   /// <summary>
   /// Sent when a copy finishes; ProgressStep is the step the copy reached.
   /// </summary>
   public class CopyCompleteEventArgs : EventArgs
   {
      public string DisplayName { get; set; }
        public short ProgressStep { get; set; }
   }
}
