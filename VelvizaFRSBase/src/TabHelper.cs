/*
 * Fakes single key presses for the UI by injecting keystrokes through the keybd_event function in
 * coredll.dll, so they reach whichever control has input focus. Every helper sends a key-down and
 * then a key-up for one virtual key, making one complete press.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Velviza.FRS.Base;

namespace Velviza.FRS.Base
{
    public static class TabHelper
    {
        [DllImport("coredll.dll", EntryPoint = "keybd_event", SetLastError = true)]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags,
                                               int dwExtraInfo);

        /// <summary>
        /// Values for keybd_event's dwFlags: 0 marks a press, 2 a release.
        /// </summary>
        private const int KeyEventfKeyup = 0x2;
        private const int KeyEventfKeydown = 0x0;

        /// <summary>
        /// Windows virtual-key codes: 0x26 is the up arrow, 0x28 the down arrow, 13 Enter and 8
        /// Backspace.
        /// </summary>
        private const byte VkUp = 0x26;
        private const byte VkDown = 0x28;
        private const byte VkEnter = 13;
        private const byte VkBackSpace = 8;

        public static void PressEnterKey()
        {
            // Without the matching key-up, the receiver would see the key as still held down.
            keybd_event(VkEnter, 0, KeyEventfKeydown, 0);
            keybd_event(VkEnter, 0, KeyEventfKeyup, 0);
        }

        public static void PressDownKey()
        {
            keybd_event(VkDown, 0, KeyEventfKeydown, 0);
            keybd_event(VkDown, 0, KeyEventfKeyup, 0);
        }

        public static void PressUpKey()
        {
            keybd_event(VkUp, 0, KeyEventfKeydown, 0);
            keybd_event(VkUp, 0, KeyEventfKeyup, 0);
        }
        public static void PressBackSpace()
        {
            keybd_event(VkBackSpace, 0, KeyEventfKeydown, 0);
            keybd_event(VkBackSpace, 0, KeyEventfKeyup, 0);
        }
    }
}
