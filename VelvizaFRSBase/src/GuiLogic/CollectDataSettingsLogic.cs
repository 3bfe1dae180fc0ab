/*
 * Holds the working state of a collect-data settings screen. It reads the stored collection level,
 * map name and plot and sub-plot template names from the shared SystemData instance, resolves them
 * against the cached map and master template lists, and exposes them as SettingsItem entries for
 * display. The constructor runs LoadCollectSettings, which adds four entries in a fixed order:
 * level, map, plot template, sub-plot template. The index-based Set...FromIndex methods rely on
 * that order when they change the working Current... values and their matching entries.
 * SaveCurrentSettings then copies the working values into SystemData and saves it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velviza.FRS.Base.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Base.GuiLogic
{
    public class CollectDataSettingsLogic
    {
        /// <summary>
        /// Sentinel index that SetCurrentPlotTemplateFromIndex treats as "no real plot template";
        /// it is also the TemplateId of the placeholder template named PlotTemplateForSubPlotting.
        /// </summary>
        public const int PlotTemplateForSubPlotting = 99999;
        /// <summary>
        /// Backing fields for the lazily built properties below; each stays null until its property
        /// is first read.
        /// </summary>
        private List<SettingsItem> _collectionLevels;
        private List<SettingsItem> _collectSettingsItems;
        private Frs.Database.FrsDatabase _database;
        private List<Frs.Database.Data.MapInfo> _maps;
        private List<Frs.Database.Data.MasterTemplates> _masterTemplates;
        private Frs.Database.Data.SystemData _sysData;

        /// <summary>
        /// Loading runs at construction, so a NoMapsException or NoTemplatesException from
        /// LoadCollectSettings surfaces from the constructor itself.
        /// </summary>
        public CollectDataSettingsLogic()
        {
            LoadCollectSettings();
        }

        public Frs.Database.FrsDatabase Database
        {
            get
            {
                if (_database == null)
                {
                    _database = Frs.Database.FrsDatabase.Instance;
                }
                return _database;
            }
        }

        public List<SettingsItem> CollectSettingsItems
        {
            get
            {
                if (_collectSettingsItems == null)
                {
                    // Capacity 4 matches the entries LoadCollectSettings adds; positions 0 to 3
                    // hold level, map, plot template and sub-plot template, and the setters
                    // address them by those positions.
                    _collectSettingsItems = new List<SettingsItem>(4);
                }

                return _collectSettingsItems;
            }
        }

        public List<Frs.Database.Data.MapInfo> Maps
        {
            get
            {
                if (_maps == null)
                {
                    _maps = Database.System.GetMapsAsList();
                    // The list is sorted by name once and then cached, so an index a caller takes
                    // from this list points to the same map in SetCurrentMapInfoFromIndex and
                    // GetCurrentMapIndex; maps added to the database afterwards are not seen by
                    // this object.
                    _maps.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                }
                return _maps;
            }
        }

        public List<SettingsItem> CollectionLevels
        {
            get
            {
                if (_collectionLevels == null)
                {
                    // Built once; item 0 carries the Plot enum value and item 1 the SubPlot value,
                    // with localized text and description.
                    _collectionLevels = CreateCollectionLevelsList();
                }
                return _collectionLevels;
            }
        }

        /// <summary>
        /// The CurrentSystem... properties read and write this shared instance directly, so their
        /// changes stay in memory until SysData.Save runs.
        /// </summary>
        public Frs.Database.Data.SystemData SysData
        {
            get
            {
                if (_sysData == null)
                {
                    _sysData = Frs.Database.Data.SystemData.Instance;
                }
                return _sysData;
            }
        }

        public Frs.Database.Data.SystemData.CollectionLevels CurrentSystemCollectionLevel
        {
            get { return SysData.CollectionLevel; }
            set { SysData.CollectionLevel = value; }
        }

        /// <summary>
        /// Working value edited by the screen; it reaches SystemData only through
        /// SaveCurrentSettings.
        /// </summary>
        public Frs.Database.Data.SystemData.CollectionLevels CurrentCollectionLevel { get; set; }

        public string CurrentSystemMapName
        {
            get { return SysData.CurrentMapName; }
            set { SysData.CurrentMapName = value; }
        }

        public Frs.Database.Data.MapInfo CurrentMapInfo { get; set; }

        public List<Frs.Database.Data.MasterTemplates> MasterTemplates
        {
            get
            {
                if (_masterTemplates == null)
                {
                    // Cached on first read and not sorted, so template indices follow the order
                    // FrsBase returns.
                    _masterTemplates = FrsBase.GetMasterTemplatesAsList();
                }
                return _masterTemplates;
            }
        }

        public string CurrentSystemPlotTemplate
        {
            get { return SysData.CurrentPlotLevelTemplateName; }
            set { SysData.CurrentPlotLevelTemplateName = value; }
        }

        public string CurrentSystemSubPlotTemplate
        {
            get { return SysData.CurrentSubPlotTemplateName; }
            set { SysData.CurrentSubPlotTemplateName = value; }
        }

        /// <summary>
        /// May hold the placeholder named PlotTemplateForSubPlotting instead of a real master
        /// template.
        /// </summary>
        public Frs.Database.Data.MasterTemplates CurrentPlotTemplate { get; set; }

        public Frs.Database.Data.MasterTemplates CurrentSubPlotTemplate { get; set; }

        private static List<SettingsItem> CreateCollectionLevelsList()
        {
            var levels = new List<SettingsItem>();
            var plotItem = new SettingsItem
                           {
                               Text = FrsBase.GetResourceString("CollectionPlotLevel"),
                               Description = FrsBase.GetResourceString("CollectionPlotDescription"),
                               Value = Frs.Database.Data.SystemData.CollectionLevels.Plot,
                               IsVisible = true
                           };
            levels.Add(plotItem);

            var subPlotItem = new SettingsItem
                              {
                                  Text = FrsBase.GetResourceString("CollectionSubPlotLevel"),
                                  Description = FrsBase.GetResourceString("CollectionSubPlotDescription"),
                                  Value = Frs.Database.Data.SystemData.CollectionLevels.SubPlot,
                                  IsVisible = true
                              };
            levels.Add(subPlotItem);

            return levels;
        }

        public void SaveCurrentSettings()
        {
            CurrentSystemCollectionLevel = CurrentCollectionLevel;
            // CurrentMapInfo and CurrentPlotTemplate must be set here or a NullReferenceException
            // is thrown before anything is saved.
            CurrentSystemMapName = CurrentMapInfo.Name;
            CurrentSystemPlotTemplate = CurrentPlotTemplate.Name;
            // A null sub-plot template leaves the stored sub-plot name as it was.
            if (CurrentSubPlotTemplate != null)
            {
                CurrentSystemSubPlotTemplate = CurrentSubPlotTemplate.Name;
            }
            try
            {
                SysData.Save();
            }
            catch (Frs.Database.Exceptions.SystemDataException exc)
            {
                ErrorLogger.WriteErrorToLog(exc.ExceptionName, exc.Message, exc.StackTrace);
                // The failure is logged, then rethrown with its original stack trace so the caller
                // still sees it.
                throw;
            }
        }

        /// <summary>
        /// The index is compared against the integer values of the CollectionLevels enum; an index
        /// matching no case changes nothing.
        /// </summary>
        public void SetCurrentCollectionLevelFromIndex(int index)
        {
            switch (index)
            {
                case (int) Frs.Database.Data.SystemData.CollectionLevels.Plot:
                    CurrentCollectionLevel = (Frs.Database.Data.SystemData.CollectionLevels) CollectionLevels[0].Value;
                    CollectSettingsItems[0].Value = CollectionLevels[0].Text;
                    // When switching back to plot level, the current plot template may still be
                    // the placeholder. It is replaced by the template the entry shows, or by the
                    // first template where the entry shows the placeholder, so a real template
                    // gets saved.
                    if (CurrentPlotTemplate != null && CurrentPlotTemplate.Name == "PlotTemplateForSubPlotting")
                    {
                        // The plot template entry still shows the last real template picked,
                        // because the sentinel path in SetCurrentPlotTemplateFromIndex leaves that
                        // entry alone. For example, picking template "A" and then the sentinel
                        // gives a placeholder as the current template while the entry still says
                        // "A", so switching back to Plot finds "A" again.
                        CurrentPlotTemplate = MasterTemplates.Find(t => t.Name == CollectSettingsItems[2].Value.ToString()) ??
                                              MasterTemplates[0];
                        CollectSettingsItems[2].Value = CurrentPlotTemplate.Name;
                    }
                    // Plot shows the plot template entry and hides the sub-plot one; SubPlot does
                    // the reverse, and Both shows both.
                    CollectSettingsItems[2].IsVisible = true;
                    CollectSettingsItems[3].IsVisible = false;
                    break;
                case (int) Frs.Database.Data.SystemData.CollectionLevels.SubPlot:
                    CurrentCollectionLevel = (Frs.Database.Data.SystemData.CollectionLevels) CollectionLevels[1].Value;
                    CollectSettingsItems[0].Value = CollectionLevels[1].Text;
                    CollectSettingsItems[2].IsVisible = false;
                    CollectSettingsItems[3].IsVisible = true;
                    break;
                case (int) Frs.Database.Data.SystemData.CollectionLevels.Both:
                    CurrentCollectionLevel = (Frs.Database.Data.SystemData.CollectionLevels) CollectionLevels[2].Value;
                    CollectSettingsItems[0].Value = CollectionLevels[2].Text;
                    CollectSettingsItems[2].IsVisible = true;
                    CollectSettingsItems[3].IsVisible = true;
                    break;
                default:
                    break;
            }
        }

        public void SetCurrentMapInfoFromIndex(int index)
        {
            // The index must be a position in the name-sorted Maps list; an out-of-range value
            // throws ArgumentOutOfRangeException.
            CurrentMapInfo = Maps[index];
            CollectSettingsItems[1].Value = CurrentMapInfo.Name;
        }

        public void SetCurrentPlotTemplateFromIndex(int index)
        {
            // The sentinel builds a fresh placeholder each time and does not touch entry 2, which
            // keeps the previous name for restoring later.
            if (index != PlotTemplateForSubPlotting)
            {
                CurrentPlotTemplate = MasterTemplates[index];
                CollectSettingsItems[2].Value = CurrentPlotTemplate.Name;
            }
            else
            {
                CurrentPlotTemplate = new Frs.Database.Data.MasterTemplates
                                      {
                                          Name = "PlotTemplateForSubPlotting",
                                          TemplateId = PlotTemplateForSubPlotting
                                      };
            }
        }

        public void SetCurrentSubPlotTemplateFromIndex(int index)
        {
            // The index is a position in MasterTemplates; the entry then shows the chosen template
            // name.
            CurrentSubPlotTemplate = MasterTemplates[index];
            CollectSettingsItems[3].Value = CurrentSubPlotTemplate.Name;
        }

        /// <summary>
        /// Appends to CollectSettingsItems, building the entry order that all the index-based
        /// setters depend on.
        /// </summary>
        public void LoadCollectSettings()
        {
            // Stays empty if the stored level matches none of the cases below.
            var collectionLevel = string.Empty;
            switch (CurrentSystemCollectionLevel)
            {
                case Frs.Database.Data.SystemData.CollectionLevels.Plot:
                    collectionLevel = CollectionLevels[0].Text;
                    break;
                case Frs.Database.Data.SystemData.CollectionLevels.SubPlot:
                    collectionLevel = CollectionLevels[1].Text;
                    break;
                case Frs.Database.Data.SystemData.CollectionLevels.Both:
                    collectionLevel = CollectionLevels[2].Text;
                    break;
            }

            var currentCollectionLevelItem = new SettingsItem
                                             {
                                                 Text = FrsBase.GetResourceString("CollectLevel"),
                                                 Value = collectionLevel,
                                                 IsVisible = true
                                             };
            CollectSettingsItems.Add(currentCollectionLevelItem);
            // From here on CurrentCollectionLevel equals CurrentSystemCollectionLevel, so the
            // later tests on either property give the same result.
            CurrentCollectionLevel = CurrentSystemCollectionLevel;

            // An empty map list stops loading at this point, after the level entry has already
            // been added.
            if (Maps.Count < 1)
            {
                throw new NoMapsException();
            }

            // A stored map name that no longer exists falls back to the first map in sorted order,
            // and the chosen name is written back to SystemData in memory only.
            CurrentMapInfo = Maps.Find(t => t.Name == CurrentSystemMapName) ?? Maps[0];

            CurrentSystemMapName = CurrentMapInfo.Name;

            var currentMapItem = new SettingsItem
                                 {
                                     Text = FrsBase.GetResourceString("Map"),
                                     Value = CurrentSystemMapName,
                                     IsVisible = true
                                 };
            CollectSettingsItems.Add(currentMapItem);

            // Checked before any template lookup, so every MasterTemplates[0] fallback below has
            // an element.
            if (MasterTemplates.Count < 1)
            {
                throw new NoTemplatesException();
            }
            if (string.IsNullOrEmpty(CurrentSystemPlotTemplate))
            {
                // With no stored plot template, Plot level starts on the first master template and
                // any other level gets the placeholder.
                if (CurrentSystemCollectionLevel == Frs.Database.Data.SystemData.CollectionLevels.Plot)
                {
                    CurrentPlotTemplate = MasterTemplates[0];
                }
                else
                {
                    CurrentPlotTemplate = new Frs.Database.Data.MasterTemplates
                                          {
                                              Name = "PlotTemplateForSubPlotting",
                                              TemplateId = PlotTemplateForSubPlotting
                                          };
                }
            }
            else if (CurrentSystemPlotTemplate.CompareTo("PlotTemplateForSubPlotting") == 0)
            {
                // A stored placeholder is kept only at SubPlot level; any other level gets the
                // first master template instead.
                if (CurrentCollectionLevel == Frs.Database.Data.SystemData.CollectionLevels.SubPlot)
                {
                    CurrentPlotTemplate = new Frs.Database.Data.MasterTemplates
                                          {
                                              Name = "PlotTemplateForSubPlotting",
                                              TemplateId = PlotTemplateForSubPlotting
                                          };
                }
                else
                {
                    CurrentPlotTemplate = MasterTemplates[0];
                }
            }
            else
            {
                // A stored name that matches no template falls back to the first master template.
                CurrentPlotTemplate = MasterTemplates.Find(t => t.Name == CurrentSystemPlotTemplate) ??
                                      MasterTemplates[0];
            }

            // Visible only for Plot and Both, the same rule SetCurrentCollectionLevelFromIndex
            // applies to entry 2.
            var currentTemplateItem = new SettingsItem
                                      {
                                          Text = FrsBase.GetResourceString("TraitTemplateLabel") + ":",
                                          Value = CurrentPlotTemplate.Name,
                                          IsVisible =
                                              CurrentCollectionLevel == Frs.Database.Data.SystemData.CollectionLevels.Plot ||
                                              CurrentCollectionLevel ==
                                              Frs.Database.Data.SystemData.CollectionLevels.Both
                                      };
            CollectSettingsItems.Add(currentTemplateItem);

            // Resolved at every level, even when its entry is hidden, so a sub-plot template is
            // set after loading. The resolved name is also written back to SystemData in memory.
            CurrentSubPlotTemplate = MasterTemplates.Find(t => t.Name == CurrentSystemSubPlotTemplate) ??
                                     MasterTemplates[0];
            CurrentSystemSubPlotTemplate = CurrentSubPlotTemplate.Name;

            var currentSubPlotTemplateItem = new SettingsItem
                                             {
                                                 Text = FrsBase.GetResourceString("TraitTemplateLabel") + ":",
                                                 Value = CurrentSystemSubPlotTemplate,
                                                 IsVisible =
                                                     CurrentCollectionLevel ==
                                                     Frs.Database.Data.SystemData.CollectionLevels.SubPlot ||
                                                     CurrentCollectionLevel ==
                                                     Frs.Database.Data.SystemData.CollectionLevels.Both
                                             };
            CollectSettingsItems.Add(currentSubPlotTemplateItem);
        }

        /// <summary>
        /// Returns the position in the sorted Maps list, or -1 if no map has the current name.
        /// </summary>
        public int GetCurrentMapIndex()
        {
            return Maps.FindIndex(m => m.Name == CurrentMapInfo.Name);
        }

        /// <summary>
        /// Returns -1 when no master template has the current name, which happens for the
        /// placeholder unless a real template shares its name.
        /// </summary>
        public int GetCurrentPlotTemplateIndex()
        {
            var name = CurrentPlotTemplate.Name;
            return MasterTemplates.FindIndex(t => t.Name == name);
        }

        public int GetCurrentSubPlotTemplateIndex()
        {
            // Returns a position in MasterTemplates, or -1 when no template has the current
            // sub-plot template's name.
            return MasterTemplates.FindIndex(t => t.Name == CurrentSubPlotTemplate.Name);
        }
    }
}
