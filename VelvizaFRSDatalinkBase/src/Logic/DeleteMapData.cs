using System.Collections.Generic;
using Velviza.Frs.Database;
using Velviza.FRS.Datalink.Base.Types;

namespace Velviza.FRS.Datalink.Base.Logic
{
   /// <summary>
   /// Clears trait measurement data from map files through the shared FrsDatabase instance.
   /// </summary>
   public class DeleteMapData
   {
      private FrsDatabase _database;

      /// <summary>
      /// Remove all trait measurement data from all the files in the provided collection
      /// </summary>
      public void RemoveDataFromMaps(List<DataFileInfo> mapsList)
      {
         // Maps are processed in order; an exception stops the loop and leaves the later maps
         // untouched.
         foreach (var map in mapsList)
         {
            RemoveDataFromMap(map);
         }
      }

      /// <summary>
      /// Remove all trait measurement data from the specified map
      /// </summary>
      public void RemoveDataFromMap(DataFileInfo mapFileInfo)
      {
         // Each map is connected, cleared and disconnected in turn, so only one map is open at a
         // time.
         ConnectToMap(mapFileInfo);
         _database.Map.DeleteAllTraitDataRecords();
         _database.Map.Disconnect();
      }

      private void ConnectToMap(DataFileInfo mapFileInfo)
      {
         if (_database == null)
         {
            _database = FrsDatabase.Instance;
         }

         // Any map that is still open is closed first, so the connection changes to the new file.
         if (_database.Map.IsConnected)
         {
            _database.Map.Disconnect();
         }

         _database.Map.Connect(mapFileInfo.FullPath);
      }
   }
}
