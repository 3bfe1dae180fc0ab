/*
 * Starts and stops the shared error log, each guarded by ErrorLogger.IsCreated so that a repeated
 * activate or deactivate call does nothing.
 */
using Velviza.Activation;
using Velviza.Frs.Database;
using Velviza.FRS.Logger;


namespace Velviza.FRS.Datalink.Base
{
    public static class DatalinkBase
    {
        /// <summary>
        /// 5 × 1024 × 1024 = 5,242,880.
        /// </summary>
        private const int FiveMegabytesInBytes = 5242880;

        public static void ActivateLogging(string logPath)
        {
            if (!ErrorLogger.IsCreated)
            {
                ErrorLogger.CreateLog(ErrorLogger.FileType.Text, logPath, FiveMegabytesInBytes);
            }
        }

        public static void DeactivateLogging()
        {
           if (ErrorLogger.IsCreated)
           {
              ErrorLogger.CloseLog();
           }
        }
    }
}
