/*
 * Lets any thread request a repaint of a Windows Forms control. Off the UI thread, each overload
 * calls itself again through Control.Invoke, so Invalidate runs on the control's own thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;                 
 
namespace Velviza.FRS.Base.Spatial 
{                        
    public static class ThreadSafe
    {         
        /// <summary>
        /// The delegate signatures match the two overloads, so each Invoke re-enters the same
        /// overload it came from.
        /// </summary>
        private delegate void InvalidateControlWithClipHandler(Control control, Rectangle clip);

        private delegate void InvalidateControlHandler(Control control);

        public static void InvalidateControl(Control control)
        {
            if (control.InvokeRequired)
            {
                // Invoke waits for the UI thread to run the call; if the control has been
                // disposed, the ObjectDisposedException is swallowed and no repaint happens.
                try
                {
                    control.Invoke(new InvalidateControlHandler(InvalidateControl), new object[] { control });
                }
                catch (ObjectDisposedException)
                {
                }
            }
            else
            {
                control.Invalidate();
            }
        }
        
        public static void InvalidateControl(Control control, Rectangle clip)
        {
            if (control.InvokeRequired)
            {
                try
                {
                    control.Invoke(new InvalidateControlWithClipHandler(InvalidateControl), new object[] { control ,clip});
                }
                catch (ObjectDisposedException)
                {
                }
            }
            else
            {
                control.Invalidate(clip);
            }
        }

    }
}
