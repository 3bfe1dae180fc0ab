/*
 * Owns a single RAPI connection to an ActiveSync device and turns its notifications into
 * DeviceConnected and DeviceDisconnected events. ConnectToDevice creates the RAPI object on first
 * use, wires its handlers, and tries to connect. Recognized RAPI failures become
 * NoDevicePresentException or ActiveSyncNotInstalledException after the object is dropped.
 * DisconnectFromDevice disposes the object so the next connect starts fresh. A disconnect
 * notification raises the event and then immediately tries to reconnect.
 */
using System;
using Velviza.FRS.Datalink.Base.Exceptions;
using Velviza.FRS.Logger;
using OpenNETCF.Desktop.Communication;

namespace Velviza.FRS.Datalink.Base.Logic
{
    public class DeviceManager
    {
        /// <summary>
        /// Public and settable; null until ConnectToDevice first runs, and again after
        /// DisconnectFromDevice or a recognized connect failure.
        /// </summary>
        public RAPI Rapi;
        public bool DevicePresent
        {
            get
            {
                if (Rapi == null) return false;
                return Rapi.DevicePresent;
            }
        }

        public event EventHandler<EventArgs> DeviceConnected;
        public event EventHandler<EventArgs> DeviceDisconnected;

      /// <summary>
      /// Returns true when already connected or when a new connection finds a device, and false
      /// when the link opens with no device behind it.
      /// </summary>
      public bool ConnectToDevice()
      {
         try
         {
            if (Rapi == null)
            {
               Rapi = new RAPI();
               Rapi.ActiveSync.Disconnect += OnRapiDisconnected;
               Rapi.RAPIConnected += OnRapiConnectedNotification;
            }
         }
         catch (DllNotFoundException)
         {
            // A missing native library is reported as ActiveSync not being installed.
            if (Rapi != null) Rapi.Dispose();

            throw new ActiveSyncNotInstalledException("FRS Suite Manager requires ActiveSync to be installed. Please install ActiveSync and then run Suite Manager.");
         }

         // An existing live connection is reused without reconnecting.
         if (Rapi.Connected) return true;

         try
         {
            Rapi.Connect(false, -1);
            // The link can open with no device present; it is closed again so the next call
            // retries from scratch.
            if (!Rapi.DevicePresent)
            {
               Rapi.Disconnect();
               return false;
            }

            return true;
         }
         catch (RAPIException rapiException)
         {
            // Failures are told apart by exact message text; any other wording falls through to
            // the log-and-rethrow path below.
            if (rapiException.Message.CompareTo("Timeout waiting for device connection") == 0)
            {
                // Dropping the object makes the next call build and wire a new RAPI instance.
                if (Rapi != null) Rapi.Dispose();
                Rapi = null;

                throw new NoDevicePresentException("Please connect a device to PC via ActiveSync.");
            }
            else if (rapiException.Message.CompareTo("Unable to create ActiveSync object.  Make sure ActiveSync is installed") == 0)
            {
                if (Rapi != null) Rapi.Dispose();
                Rapi = null;

                throw new ActiveSyncNotInstalledException("FRS Suite Manager requires ActiveSync to be installed. Please install ActiveSync and then run Suite Manager.");
            }

            // Any other RAPI failure is logged and rethrown with its stack trace intact, and Rapi
            // stays in place.
            ErrorLogger.WriteErrorToLog("Error occured trying to connect to device.");
            ErrorLogger.WriteErrorToLog("Exception", rapiException.Message, rapiException.StackTrace);
            throw;
         }
      }

      public void DisconnectFromDevice()
      {
         // Does nothing when no connection object exists.
         if (Rapi == null) return;

         // Handlers are detached only while connected; the object is disposed either way.
         if (Rapi.Connected)
         {
            Rapi.RAPIDisconnected -= OnRapiDisconnected;
            Rapi.RAPIConnected -= OnRapiConnectedNotification;
            Rapi.Disconnect();
         }

         // Rapi is disposed and set to null, so a later connect creates a new object.
         Rapi.Dispose();
         Rapi = null;
      }
        
      private void OnRapiConnectedNotification()
      {
         if (DeviceConnected != null)
         {
            DeviceConnected(this, new EventArgs());
         }
      }

      /// <summary>
      /// After subscribers are told, a reconnect is tried at once. It returns false when no device
      /// is present, or throws NoDevicePresentException on a connection timeout.
      /// </summary>
      private void OnRapiDisconnected()
      {
         if (DeviceDisconnected != null)
         {
            DeviceDisconnected(this, new EventArgs());
         }
         ConnectToDevice();  
      }
    }
}
