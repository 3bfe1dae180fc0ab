using System.Collections.Generic;
using System.IO;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database
{
    /// <summary>
    /// The process-wide database: the system database (master.sdf) and the map open now.
    /// </summary>
    public class FrsDatabase
    {
        private static FrsDatabase _instance;

        private FrsDatabase()
        {
            System = new SystemDatabase();
            Map = new MapDatabase();
        }

        public static FrsDatabase Instance
        {
            get { return _instance ?? (_instance = new FrsDatabase()); }
        }

        public static bool IsInstanceActive
        {
            get { return _instance != null; }
        }

        /// <summary>
        /// Closes both databases and drops the instance.
        /// </summary>
        public static void DisposeInstance()
        {
            if (_instance != null)
            {
                _instance.System.Disconnect();
                _instance.Map.Disconnect();
                _instance = null;
            }
        }

        public SystemDatabase System { get; private set; }

        public MapDatabase Map { get; private set; }

        /// <summary>
        /// The folder of the program's logs.
        /// </summary>
        public string LogPath { get; set; }

        /// <summary>
        /// Creates a map file from the map record and leaves it open as the current map; with
        /// catalogue set and the system database connected, the map is also catalogued.
        /// </summary>
        public void CreateNewMap(string path, Map map, bool catalogue)
        {
            Map.Disconnect();
            Map.CreateDatabase(path, map);
            if (catalogue && System.IsConnected && System.ReadMapInfoRecord(map.Name) == null)
            {
                System.AddMapInfoRecord(new MapInfo { Name = map.Name, Path = path, Description = map.Description });
            }
        }

        /// <summary>
        /// Deletes a map's file (closing it first when it is the open map) and its catalogue entry.
        /// </summary>
        public void DeleteMap(string mapName)
        {
            string path = Path.Combine(SystemData.Instance.MapDirectory, mapName + Map.MapExtension);
            MapInfo catalogued = System.IsConnected ? System.ReadMapInfoRecord(mapName) : null;
            if (catalogued != null && !string.IsNullOrEmpty(catalogued.Path))
            {
                path = catalogued.Path;
            }
            if (Map.IsConnected && string.Equals(Path.GetFullPath(Map.DatabasePath), Path.GetFullPath(path)))
            {
                Map.Disconnect();
            }
            File.Delete(path);
            if (System.IsConnected)
            {
                System.DeleteMapInfoRecord(mapName);
            }
        }

        /// <summary>
        /// Copies a master template with its traits into the open map: the map template of the
        /// same name is made when missing (with new navigation data), map traits are matched by
        /// name or copied, and missing links are added in the master sort order. Returns true
        /// when the map template existed already with its navigation started.
        /// </summary>
        public bool CopyMasterTemplateToMapDatabase(int templateId)
        {
            MasterTemplates master = null;
            using (var rs = System.ReadMasterTemplates())
            {
                while (rs.Read())
                {
                    if (rs.GetInt32(0) == templateId)
                    {
                        master = rs.ToMasterTemplateRecord();
                    }
                }
            }
            if (master == null)
            {
                throw new RecordNotFoundException("Master template " + templateId + " was not found.");
            }

            bool navigationSet = false;
            Template template = Map.ReadTemplateRecord(master.Name);
            if (template == null)
            {
                template = new Template
                               {
                                   Name = master.Name,
                                   Description = master.Description,
                                   NextSequenceNumber = 1,
                                   CurrentNavigationId = Map.AddNavigationDataRecord(NewNavigation()),
                                   SubPlotNavId = Map.AddNavigationDataRecord(NewNavigation())
                               };
                Map.AddTemplateRecord(template);
            }
            else
            {
                NavigationData navigation = Map.ReadNavigationDataRecord(template.CurrentNavigationId);
                navigationSet = navigation != null && navigation.IsActive;
            }

            List<Trait> mapTraits = new List<Trait>();
            using (var rs = Map.ReadTraits())
            {
                while (rs.Read())
                {
                    mapTraits.Add(rs.ToTraitRecord());
                }
            }
            List<MapTraitTemplateInfo> linked = Map.GetAllTraitsInTemplateAsList(template.TemplateId);
            int sortOrder = linked.Count;
            foreach (SystemTraitTemplateInfo info in System.GetAllTraitsInTemplateAsList(templateId))
            {
                Trait mapTrait = mapTraits.Find(t => string.Equals(t.Name, info.Trait.Name, global::System.StringComparison.OrdinalIgnoreCase));
                if (mapTrait == null)
                {
                    mapTrait = info.Trait;
                    Map.AddTraitRecord(mapTrait);
                    mapTraits.Add(mapTrait);
                }
                int traitId = mapTrait.TraitId;
                if (!linked.Exists(l => l.TraitId == traitId))
                {
                    sortOrder++;
                    Map.AddTraitTemplateRecord(new TraitTemplates { TemplateId = template.TemplateId, TraitId = traitId, SortOrder = sortOrder });
                }
            }
            return navigationSet;
        }

        private static NavigationData NewNavigation()
        {
            return new NavigationData
                       {
                           Type = NavigationPattern.Serpentine,
                           NumberOfObservors = 1,
                           StartingPlotId = 1,
                           CurrentPlotId = 1,
                           CurrentPrimaryObserverPlotId = 1,
                           StartingPrimaryDirection = Direction.Up,
                           StartingSecondaryDirection = Direction.Left,
                           CurrentPrimaryDirection = Direction.Up,
                           CurrentSecondaryDirection = Direction.Left
                       };
        }
    }
}
