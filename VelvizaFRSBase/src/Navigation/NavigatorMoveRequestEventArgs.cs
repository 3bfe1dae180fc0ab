/*
 * Event data naming the one NavPosition to move to; it is set in the constructor and read-only
 * afterwards.
 */
using System;
namespace Velviza.FRS.Base.Navigation
{
    public class NavigatorMoveRequestEventArgs:EventArgs
    {
        public NavigatorMoveRequestEventArgs(NavPosition position)
        {
            NavPosition = position;
        }
        
        public NavPosition NavPosition { get; private set; }
    }
}
