/*
 * Plays Windows system sounds as navigation cues: Forward, Backward and any unknown value use the
 * beep, a change of direction uses the exclamation sound, and End repeats the exclamation three
 * times.
 */
using System.Threading;
using System.Media;

namespace Velviza.FRS.Base.Navigation 
{                       
    public static class NavSounds
    {
        public enum Sound
        {
            Forward,
            Backward,
            ChangeDirection,
            End
        }

        public static void Play(Sound sound)
        {
            switch (sound)
            {
                case Sound.Forward:
                case Sound.Backward:
                    PlayForward();
                    break;
                case Sound.ChangeDirection:
                    PlayChangeDirection();
                    break;
                case Sound.End:
                    PlayEnd();
                    break;
                default:
                    PlayForward();
                    break;
            }
        }


        private static void PlayForward()
        {
            SystemSounds.Beep.Play();
        }
        private static void PlayChangeDirection()
        {
            SystemSounds.Exclamation.Play();
        }
        private static void PlayEnd()
        {
            // Thread.Sleep blocks the calling thread for 150 ms after each of the three plays,
            // about 450 ms in all.
            for (int i = 0; i < 3; i++)
            {
                SystemSounds.Exclamation.Play();
                Thread.Sleep(150);
            }
        }
    }                                           
}
