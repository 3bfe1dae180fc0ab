/*
 * Progress event data: a current value against a maximum, a text and a completion flag.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Logic
{
   public class ProgressChangedEventArgs : EventArgs
   {
      public int MaximumValue { get; set; }
      public int CurrentValue { get; set; }
      public string Text { get; set; }
      public bool IsComplete { get; set; }
   }
}
