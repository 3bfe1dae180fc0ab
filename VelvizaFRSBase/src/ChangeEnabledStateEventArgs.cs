/*
 * Event data carrying one enabled flag, fixed when the object is constructed.
 */
using System;

namespace Velviza.FRS.Base
{
  public class ChangeEnabledStateEventArgs : EventArgs
  {
    public ChangeEnabledStateEventArgs(bool enabled)
    {
      Enabled = enabled;
    }

    public bool Enabled { get; private set; }
  }
}
