/*
 * Supplies an export screen with the map list from the system database, and picks a CSV file name
 * in the export directory that no existing file uses. GetUniqueFileName adds or bumps a bracketed
 * counter. It keeps bumping it while a file with that name exists, and leaves the result in
 * UniqueFileName rather than returning it.
 */
using System.Collections.Generic;
using Velviza.Frs.Database.Data;
using System.IO;
using System;

namespace Velviza.FRS.Base.GuiLogic
{
    public class ExportSelectedMapsLogic
    {
        #region Fields
        private readonly MapsLogic _mapsLogic;
        #endregion
        #region Properties

        public List<MapInfo> SelectedMaps { get; set; }
        public string UniqueFileName { get; set; }

        #endregion
        #region Methods

        public ExportSelectedMapsLogic()
        {
            _mapsLogic = new MapsLogic();
        }



        public List<MapInfo> GetMaps()
        {
            _mapsLogic.LoadMapsFromSystemDb();
            return _mapsLogic.Maps;
        }

        public  void GetUniqueFileName(string fileName, string path)
        {
           
            // Only the first "(" and first ")" are read; text between them that is not an integer
            // is treated as no counter.
            int start = fileName.IndexOf('(');
            int end = fileName.IndexOf(')');
            int result;
            // The substring length end - 1 - start takes just the characters between the brackets:
            // for "maps(12)" start is 4, end is 7, and "12" is parsed.
            if(start != -1 && end > start && Int32.TryParse(fileName.Substring(start + 1, (end - 1 )-start), out result))
            {
                result = result + 1;

                // "maps(2)" becomes "maps(3)". The text between the first brackets is rewritten,
                // so a counter written like "(02)" also becomes "(3)".
                fileName = fileName.Substring(0, start) + "(" + result + ")" + fileName.Substring(end + 1);


            }
            else
            {
                result = 1;
                // A name with no counter gets one, so "maps" becomes "maps(1)" and the first
                // export of a name is numbered.
                fileName = fileName + "(" + result + ")";

            }
            string filePath = Path.Combine(SystemData.Instance.ExportDirectory, fileName + ".csv");

            // Each pass swaps the counter just tried for the next one; if "maps(1).csv" and
            // "maps(2).csv" exist, the loop ends at "maps(3)". Replace swaps every matching
            // bracket group in the name, not only the counter.
            while (File.Exists(filePath))
            {
                result = result + 1;
                fileName = fileName.Replace("(" + (result-1) + ")", "(" + result + ")");

                filePath = Path.Combine(SystemData.Instance.ExportDirectory, fileName + ".csv");

            }
            UniqueFileName = fileName;

            
           
        }
        #endregion
    }
}
