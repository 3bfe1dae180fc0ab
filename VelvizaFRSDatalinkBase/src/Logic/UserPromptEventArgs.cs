/*
 * Event data carrying a window title and a message for a user prompt.
 */
using System;

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class UserPromptEventArgs : EventArgs	
    {
        public string WindowTitle { get; set; }
        public string Message { get; set; }
    }
}
