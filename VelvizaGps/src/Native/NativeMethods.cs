/*
 * Declares the Windows CE coredll calls and queue options used for power notifications.
 * CreateMsgQueue builds a message queue from the options, and its handle is what
 * RequestPowerNotifications, WaitForSingleObject and ReadMsgQueue take.
 */
using System;
using System.Runtime.InteropServices;

namespace Velviza.Gps.Native
{
    /// <summary>
    /// The Windows CE message queue (MSGQUEUEOPTIONS).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MessageQueueOptions
    {
        /// <summary>
        /// MSGQUEUEOPTIONS expects the struct's own byte size here, as given by Marshal.SizeOf.
        /// </summary>
        public uint Size;
        public uint Flags;
        public uint MaxMessages;
        public uint MaxMessage;
        [MarshalAs(UnmanagedType.Bool)] public bool ReadAccess;
    }

    /// <summary>
    /// The Windows CE calls behind power notifications.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// SetLastError on each import lets Marshal.GetLastWin32Error report why a call failed.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern IntPtr CreateMsgQueue(string name, ref MessageQueueOptions options);

        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern IntPtr RequestPowerNotifications(IntPtr msgQueue, uint flags);

        [DllImport("coredll.dll", SetLastError = true)]
        internal static extern uint WaitForSingleObject(IntPtr handle, uint milliseconds);

        /// <summary>
        /// bytesRead and flags are passed by ref so the native call can write them back.
        /// </summary>
        [DllImport("coredll.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ReadMsgQueue(IntPtr msgQueue, byte[] buffer, uint bufferSize, ref uint bytesRead,
                                                 int timeout, ref uint flags);
    }
}
