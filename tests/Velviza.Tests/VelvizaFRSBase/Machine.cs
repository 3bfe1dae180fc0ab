using System;
using System.IO;
using System.Linq;
using Velviza.FRS.Base;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Base.GuiLogic;
using Velviza.FRS.Logger;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;

namespace Velviza.Tests.Base
{
    /// <summary>
    /// A fresh machine for FRS Mobile's logic: settings (ApplicationData is XDG_CONFIG_HOME under Mono), log, master
    /// database and the map, export and backup folders all in a new temp folder.
    /// </summary>
    internal static class Machine
    {
        public static string Fresh()
        {
            End();
            FrsBase.Exit();
            // Exit closes the log but leaves it marked as created; a new machine gets a new log.
            ErrorLogger.IsCreated = false;
            string root = Path.Combine(Path.GetTempPath(), "velviza-base-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(root, "config"));
            SystemData data = SystemData.Instance;
            data.MapDirectory = Path.Combine(root, "maps");
            data.ExportDirectory = Path.Combine(root, "exports");
            data.BackupDirectory = Path.Combine(root, "backups");
            Directory.CreateDirectory(data.BackupDirectory);
            data.Save();
            return root;
        }

        /// <summary>
        /// Ends the collection session a test started while its databases are open, so no later test finds
        /// one holding databases that are closed by then.
        /// </summary>
        public static void End()
        {
            if (CommonCollectionData.IsActive)
            {
                CommonCollectionData.Instance.DisposeInstance();
            }
        }

        /// <summary>
        /// Starts FRS Base on a fresh machine and adds a map the way the map screen does.
        /// </summary>
        public static FrsDatabase WithMap(Map map)
        {
            Fresh();
            FrsBase.Initialize();
            FrsDatabase db = FrsDatabase.Instance;
            db.CreateNewMap(Path.Combine(SystemData.Instance.MapDirectory, map.Name + db.Map.MapExtension), map, true);
            return db;
        }

        public static Map NewMap(string name, int ranges, int rows)
        {
            return new Map
                       {
                           Name = name,
                           Description = name + " trial",
                           Type = Map.MapType.Normal,
                           MapSize = new MapSize(ranges, rows),
                           StartPlotPosition = new PlotPosition(1, 1),
                           RangeIncrement = 1,
                           RowIncrement = 1,
                           PlotsPerRep = 1,
                           StartingPlotIdentifier = 1,
                           RepIncrement = 1,
                           PlotIncrement = 1
                       };
        }

        /// <summary>
        /// Adds master traits and a master template holding them, in that order.
        /// </summary>
        public static MasterTemplates AddTemplate(string name, params Trait[] traits)
        {
            SystemDatabase system = FrsDatabase.Instance.System;
            system.AddMasterTemplatesRecord(new MasterTemplates {Name = name, Description = name});
            MasterTemplates template = system.ReadMasterTemplateByName(name);
            int sortOrder = 1;
            foreach (Trait trait in traits)
            {
                system.AddTraitRecord(trait);
                Trait stored = system.GetMasterTraitRecordsAsList().Single(t => t.Name == trait.Name);
                system.AddTemplateDetailsRecord(new TemplateDetails {TemplateId = template.TemplateId, TraitId = stored.TraitId, SortOrder = sortOrder++});
            }
            return template;
        }

        /// <summary>
        /// Starts a plot-level collection on a new map as the Collect screens do: the settings logic picks the map and
        /// template, the session takes them, and the collect screen places the first plot.
        /// </summary>
        public static CommonCollectionData StartCollecting(Map map, params Trait[] traits)
        {
            WithMap(map);
            AddTemplate("Plot traits", traits);
            return Collect(map.Name, "Plot traits");
        }

        public static CommonCollectionData Collect(string mapName, string templateName)
        {
            var logic = new CollectDataSettingsLogic();
            logic.SetCurrentMapInfoFromIndex(logic.Maps.FindIndex(m => m.Name == mapName));
            logic.SetCurrentPlotTemplateFromIndex(logic.MasterTemplates.FindIndex(t => t.Name == templateName));
            CommonCollectionData ccd = CommonCollectionData.Instance;
            ccd.CurrentSelectedMapInfo = logic.CurrentMapInfo;
            ccd.CurrentSelectedCollectionLevel = SystemData.CollectionLevels.Plot;
            ccd.ApplyMasterPlotLevelTemplate(logic.CurrentPlotTemplate);
            logic.SaveCurrentSettings();
            ccd.InitializeCurrentPlotPosition();
            return ccd;
        }

        /// <summary>
        /// Applies a navigation path as the navigation tab does.
        /// </summary>
        public static void ApplyNavigation(CommonCollectionData ccd, NavigationPattern pattern, int observers, PlotPosition start,
                                           Direction primary, Direction secondary)
        {
            Plot plot = ccd.GetPlotRecord(start);
            if (plot == null)
            {
                plot = new Plot(start, ccd.PlotPositionCalculator.GetPlotDisplayPosition(start));
                plot.PlotId = ccd.Database.Map.AddPlotRecord(plot);
            }
            var navigation = new NavigationData
                                 {
                                     NavigationId = ccd.CurrentPlotNavigationData.NavigationId,
                                     Type = pattern,
                                     NumberOfObservors = observers,
                                     StartingPlotId = plot.PlotId,
                                     CurrentPlotId = plot.PlotId,
                                     CurrentPrimaryObserverPlotId = plot.PlotId,
                                     StartingPrimaryDirection = primary,
                                     StartingSecondaryDirection = secondary,
                                     CurrentPrimaryDirection = primary,
                                     CurrentSecondaryDirection = secondary
                                 };
            ccd.CurrentPlotNavigationData = navigation;
            ccd.Database.Map.UpdateNavigationData(navigation);
        }
    }
}
