/*
 * Keeps an editable list of map traits for the currently selected template and writes it back to
 * the map database. The list merges the traits already in the template with map traits not yet
 * placed in it, and is built lazily from CommonCollectionData on first use. Add and remove calls
 * change only the in-memory entries, delete also removes database records at once, and all three
 * set Dirty. ApplyChanges then renumbers sort orders and updates or inserts template records, and
 * ClearLists makes the next access rebuild the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Base.CollectData;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Base.GuiLogic
{
    public class MapTraitsLogic
    {

        #region Fields (4)

        /// <summary>
        /// Sort order written for every trait that ApplyChanges finds outside the template or
        /// hidden, so only shown traits get numbers from 1 upward.
        /// </summary>
        private const int InvalidSortOrder = 0;
        private List<MapTraitTemplateInfo> _allTraitsInTemplateAndMap;
        private CommonCollectionData _ccd;
        /// <summary>
        /// Count of traits in the template, set when the list is built and moved up or down by the
        /// add, remove and delete calls; AddTraitToTemplate uses it for the next sort order.
        /// </summary>
        private int _traitsInTemplate;

        #endregion Fields

        #region Constructors (1)

        public MapTraitsLogic()
        {
            _ccd = CommonCollectionData.Instance;
        }

        #endregion Constructors
        #region Properties (3) 

        public List<MapTraitTemplateInfo> AllTraitsInTemplateAndMap
        {
            get
            {
                // An empty list is treated like a missing one, so after ClearLists the next read
                // rebuilds the list from CommonCollectionData.
                if (_allTraitsInTemplateAndMap == null || _allTraitsInTemplateAndMap.Count == 0)
                {
                    _allTraitsInTemplateAndMap = CombineInTemplateTraitsAndAllTraits();
                }
                return _allTraitsInTemplateAndMap;
            }
        }

        public bool Dirty { get; set; }

        public List<Trait> ExistingSystemTraits
        {
            get
            {
                if (_ccd == null)
                {
                    _ccd = CommonCollectionData.Instance;
                }
                return _ccd.GetAllSystemTraitsAsList();
            }
        }

        #endregion Properties
        #region Methods (8) 

        // Public Methods (8) 

        public void AddTraitToTemplate(int index)
        {
            Dirty = true;
            if (index >= 0)
            {
               
                AllTraitsInTemplateAndMap[index].InTemplate = true;
                AllTraitsInTemplateAndMap[index].Visible = true;
                // The added trait sorts last: with 3 traits in the template it gets SortOrder 4, and
                // never a number a trait still ticked has. Gaps are closed in ApplyChanges.
                AllTraitsInTemplateAndMap[index].SortOrder = Math.Max(++_traitsInTemplate, AllTraitsInTemplateAndMap.Max(t => t.SortOrder) + 1);
            }
        }

        public void ApplyChanges()
        {
            if (Dirty)
            {
                // Hidden and removed traits carry SortOrder 0 and sort first; the loop below then
                // closes the gaps among shown traits, so orders 0, 2, 5 and 6 become 0, 1, 2 and 3
                // when the first is hidden.
                AllTraitsInTemplateAndMap.Sort((t1, t2) => t1.SortOrder.CompareTo(t2.SortOrder));

                int currentSortOrder = 1;
                FrsDatabase db = FrsDatabase.Instance;
                foreach (var trait in AllTraitsInTemplateAndMap)
                {
                    // Every entry is moved to the template currently selected, the sub-plot one in
                    // sub-plot mode and the plot-level one otherwise.
                    if (_ccd.InSubPlotMode)
                    {
                        trait.TemplateId = _ccd.CurrentSelectedSubPlotTemplate.TemplateId;
                    }
                    else
                    {
                        trait.TemplateId = _ccd.CurrentSelectedPlotLevelTemplate.TemplateId;
                    }

                    if (trait.InTemplate && trait.Visible)
                    {
                        trait.SortOrder = currentSortOrder++;
                    }
                    else
                    {
                        trait.SortOrder = InvalidSortOrder;
                    }
                    
                    try
                    {                        
                        db.Map.UpdateTraitTemplate(trait.MapTraitTemplate);
                    }
                    catch (RecordNotFoundException)
                    {
                        // A trait with no template record is inserted only when it is shown; a
                        // hidden or removed trait that never had a record stays absent.
                        if (trait.InTemplate && trait.Visible)
                        {
                            db.Map.AddTraitTemplateRecord(trait.MapTraitTemplate);
                        }                        
                    }                    
                }
            }
        }

        public void ClearLists()
        {
            Dirty = false;
            if (_allTraitsInTemplateAndMap != null)
            {
                _allTraitsInTemplateAndMap.Clear();
            }
        }

        public List<MapTraitTemplateInfo> CombineInTemplateTraitsAndAllTraits()
        {
            var resultTemplateAndAll = new List<MapTraitTemplateInfo>();
            List<MapTraitTemplateInfo> allMapTraitList = _ccd.AllMapTraitList;
            List<MapTraitTemplateInfo> inTemplateList = _ccd.AllMapTraitsInTemplate;
            _traitsInTemplate = inTemplateList.Count;
            
            // The comparer has its parameters swapped, so visible traits (true) sort ahead of
            // hidden ones within the template list.
            inTemplateList.Sort((t2, t1) => t1.Visible.CompareTo(t2.Visible));

            foreach (var t in inTemplateList)
            {
                resultTemplateAndAll.Add(t);
            }
            
            // Map traits already in the result, matched on TraitId and RepId, are skipped; of the
            // rest, only those whose RepId is null are appended after the template traits.
            foreach (var info in allMapTraitList)
            {
                MapTraitTemplateInfo info1 = info;
                int index = resultTemplateAndAll.FindIndex(t => t.TraitId == info1.TraitId && t.RepId.CompareTo(info1.RepId) == 0);

                if (index < 0)
                {
                    if (info.RepId.IsNull)
                    {
                        resultTemplateAndAll.Add(info);
                    }
                }       
            }

            return resultTemplateAndAll;
        }

        public void DeleteTraitFromMap(MapTraitTemplateInfo traitInfo)
        {
            Dirty = true;
            // The entry is looked up by Name and RepId, not by TraitId; when none matches, the
            // database deletes below still run.
            int index = AllTraitsInTemplateAndMap.FindIndex(t => t.Name.CompareTo(traitInfo.Name) == 0 && t.RepId.CompareTo(traitInfo.RepId) == 0);
            if (index >= 0)
            {
                AllTraitsInTemplateAndMap.RemoveAt(index);
            }

            --_traitsInTemplate;

            // The template record is deleted only for a trait in the template. A missing record is
            // logged and ignored; any other DatabaseException is logged with its details and
            // rethrown to the caller.
            try
            {
                _ccd.Database.Map.DeleteTrait(traitInfo.MapTrait);
                if (traitInfo.InTemplate)
                {
                    _ccd.Database.Map.DeleteTraitTemplate(traitInfo.MapTraitTemplate);
                }

            }
            catch (RecordNotFoundException)
            {
                string userData = string.Format("Deleted trait ID:{0}", traitInfo.MapTrait.TraitId);
                ErrorLogger.WriteErrorToLog(userData);

            }
            catch (DatabaseException dbEx)
            {                                
                string userData = string.Format("Deleted trait ID:{0}", traitInfo.MapTrait.TraitId);
                ErrorLogger.WriteErrorToLog(userData);
                ErrorLogger.WriteErrorToLog(dbEx.ExceptionName, dbEx.Message, dbEx.StackTrace);
                throw;
            }
            
        }

        public void RemoveTraitFromTemplate(int index)
        {
            Dirty = true;
            if (index >= 0)
            {
                // Only the flags change here; ApplyChanges later gives this trait SortOrder 0 and
                // updates its stored template record.
                AllTraitsInTemplateAndMap[index].InTemplate = false;
                AllTraitsInTemplateAndMap[index].Visible = false;
                --_traitsInTemplate;
            }

        }
        #endregion Methods
    }

 
}
