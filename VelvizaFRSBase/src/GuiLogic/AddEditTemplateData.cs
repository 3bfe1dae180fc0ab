/*
 * Holds the state behind adding or editing one master template: the template record, every master
 * trait with an InTemplate flag, and the ordered list of traits assigned to the template. Each
 * list is read from FrsDatabase.Instance on first access and then cached, and AllTraits marks
 * assignment by matching trait names against TemplateTraits. The add, remove and move methods
 * change the assigned list in memory and set or renumber SortOrder to follow list position.
 * SaveCurrentTemplate then writes the master record before its detail rows, so a new template has
 * an id first. Reset restores the name and description captured by the editing constructor.
 */
using System;
using System.Collections.Generic;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;


namespace Velviza.FRS.Base.GuiLogic
{

    public class AddEditTemplateData
    {


        /// <summary>
        /// Every master trait wrapped as template info, with InTemplate marking those assigned to
        /// this template; built on first read of AllTraits and rebuilt by ReloadAllTraits.
        /// </summary>
        private List<SystemTraitTemplateInfo> _allTraitsList;
        private List<Trait> _allTraitsOnlyList;
        private List<SystemTraitTemplateInfo> _templateTraitsList;
        /// <summary>
        /// Current sort mode, 0 to 3: name A-Z, name Z-A, TraitId descending, TraitId ascending. It
        /// indexes both the SortAllTraits switch and _sortText, so their orders must match.
        /// </summary>
        private int _sortIndex;
        /// <summary>
        /// Sort labels loaded from resources on first use of SortText, in the same order as the
        /// _sortIndex cases.
        /// </summary>
        private string[] _sortText;

        /// <summary>
        /// Public constructor used when editing a template
        /// </summary>
        /// <param name="currentTemplate"></param>
        public AddEditTemplateData(MasterTemplates currentTemplate)
        {
            // The original name and description are copied aside so Reset can undo edits made
            // directly on CurrentTemplate.
            CurrentTemplate = currentTemplate;
            CurrentTemplateName = currentTemplate.Name;
            CurrentTemplateDescription = currentTemplate.Description;
            AddingNew = false;
        }


        /// <summary>
        /// Public constructor used when adding a new template
        /// </summary>
        /// <remarks>CurrentTemplate gets instantiated as new but will have defaults</remarks>
        public AddEditTemplateData()
        {
            // A fresh record is used for adding; TemplateTraits starts empty unless its TemplateId
            // is above zero, and SaveMasterTemplate inserts it rather than updating it.
            CurrentTemplate = new MasterTemplates();
            CurrentTemplateName = string.Empty;
            CurrentTemplateDescription = string.Empty;
            AddingNew = true;
        }


        public string CurrentTemplateName { get; private set; }
        public string CurrentTemplateDescription { get; private set; }



        /// <summary>
        /// List of all traits
        /// </summary>
        public List<SystemTraitTemplateInfo> AllTraits
        {
            get
            {
                if(_allTraitsList == null)
                {
                    // The field is assigned before sorting because SortAllTraits reads AllTraits,
                    // which would load again while the field is still null. Building the list also
                    // loads TemplateTraits to set each InTemplate flag.
                    _allTraitsList = GetAllSystemTraitInfoAsList(CurrentTemplate);
                    SortAllTraits(false);
                }
                return _allTraitsList;
            }
        }


        /// <summary>
        /// List of all master traits
        /// </summary>
        public List<Trait> AllTraitsOnly
        {
            get
            {
                if(_allTraitsOnlyList == null)
                {
                    var db = FrsDatabase.Instance;
                    // Plain master trait records, loaded once and cached; nothing in this class
                    // reloads them.
                    _allTraitsOnlyList = db.System.GetMasterTraitRecordsAsList();
                }
                return _allTraitsOnlyList;
            }
        }


        /// <summary>
        /// The current template being edited
        /// </summary>
        public MasterTemplates CurrentTemplate { get; set; }


        /// <summary>
        /// List of traits assigned to the template
        /// </summary>
        public List<SystemTraitTemplateInfo> TemplateTraits
        {
            get
            {
                if (_templateTraitsList == null)
                {
                    var db = FrsDatabase.Instance;
                    // Only a saved template (id above zero) has detail rows to read; a new one
                    // gets an empty list that the add, remove and move methods change in memory
                    // until saving.
                    _templateTraitsList = CurrentTemplate.TemplateId > 0 
                        ? db.System.GetAllTraitsInTemplateAsList(CurrentTemplate.TemplateId) 
                        : new List<SystemTraitTemplateInfo>();
                }

                return _templateTraitsList;
            }

        }


        public string SortText
        {
            get
            {
                if(_sortText == null)
                {
                    _sortText = new[] { FrsBase.GetResourceString("AToZSort"), FrsBase.GetResourceString("ZToASort"), FrsBase.GetResourceString("NewestSort"), FrsBase.GetResourceString("OldestSort") };
                }
                // Label for the mode SortAllTraits last applied; for example, index 1 gives the
                // Z-to-A resource.
                return _sortText[_sortIndex];
            }
        }



        public bool AddingNew { get; private set; }

 
        /// <summary>
        /// Resets the Current Template back to the original values 
        /// </summary>
        /// <remarks>used when user cancels the edit</remarks>
        public void Reset()
        {
            // A new template has no saved values to return to, so nothing is restored.
            if (AddingNew) return;
            CurrentTemplate.Name = CurrentTemplateName;
            CurrentTemplate.Description = CurrentTemplateDescription;
        }


       /// <summary>
        /// Gets the list of all the traits
        /// </summary>
        /// <remarks>updates the InTemplate if it is already assigned</remarks>
        public void ReloadAllTraits()
        {
            _allTraitsList = null;
            // The list is rebuilt but not re-sorted, so it stays in reader order until
            // SortAllTraits runs. The builder already sets InTemplate from TemplateTraits, and the
            // loop below sets the same flags again by name.
            _allTraitsList = GetAllSystemTraitInfoAsList(CurrentTemplate);

            foreach(var trait in TemplateTraits) //update AllTraits to show InTemplate
            {
                var theTrait = trait;
                var index = _allTraitsList.FindIndex(i => i.Name == theTrait.Name);
                // Traits are matched by name only; an assigned trait with no entry in the master
                // list is skipped.
                if (index >= 0)
                {
                    _allTraitsList[index].InTemplate = true;
                }
            }
        }


        /// <summary>
        /// Updates the list of all traits assigning it to the template
        /// </summary>
        /// <remarks>
        /// The traitTemplateInfo.TemplateId must be already set to the current template id for this to work
        /// </remarks>
        public bool AddTraitToTemplate(SystemTraitTemplateInfo traitTemplateInfo)
        {
            // Names are the identity key: a trait already assigned under the same name is refused
            // with false and nothing changes.
            if (TemplateTraits.FindIndex(i => i.Name == traitTemplateInfo.Name) != -1) return false;
            // The trait is appended at the bottom; for example, with three assigned traits the new
            // one gets SortOrder 4, matching its list position.
            traitTemplateInfo.SortOrder = TemplateTraits.Count + 1;
            TemplateTraits.Add(traitTemplateInfo);
            // The same name is then flagged in AllTraits. A false return here means the trait was
            // still added to TemplateTraits but had no master entry to mark.
            var index = AllTraits.FindIndex(i => i.Name == traitTemplateInfo.Name);
            if (index >= 0)
            {
                AllTraits[index].InTemplate = true;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Removes assigned trait from the templates asigned traits list
        /// </summary>
        /// <param name="traitTemplateInfo"></param>
        public bool RemoveTraitFromTemplate(SystemTraitTemplateInfo traitTemplateInfo)
        {
            // The lookup is by name, so a different object with the same name removes the assigned
            // entry.
            var index = TemplateTraits.FindIndex(i => i.Name == traitTemplateInfo.Name);
            if (index >= 0)
            {
                var result = TemplateTraits.Remove(TemplateTraits[index]);
                if(result)
                {
                    // The remaining traits are renumbered from 1 in list order so SortOrder stays
                    // contiguous; for example, removing the second of 1,2,3,4 leaves 1,2,3.
                    var order = 1;
                    for (var i = 0; i < TemplateTraits.Count; i++)
                    {
                        TemplateTraits[i].SortOrder = order++;
                    }
                }
            }

            // This runs even when the trait was not assigned; the return value only reports
            // whether the name exists in AllTraits.
            index = AllTraits.FindIndex(i => i.Name == traitTemplateInfo.Name);
            if (index >= 0)
            {
                AllTraits[index].InTemplate = false;
                return true;
            }
            return false;
        }


        /// <summary>
        /// Moves the trait in list down
        /// </summary>
        /// <param name="trait"></param>
        public bool MoveTraitDown(SystemTraitTemplateInfo trait)
        {
            if (trait == null)
            {
                throw new ArgumentNullException("trait", "Must not be Null.");
            }

            //get currTraitIndex
            //swap it with the one below it
            var currTraitIndex = TemplateTraits.FindIndex(i => i.Name == trait.Name);
            // FindIndex returns -1 for an unknown name, which becomes a RecordNotFoundException.
            if (currTraitIndex > TemplateTraits.Count || currTraitIndex < 0)
            {
                throw new Velviza.Frs.Database.Exceptions.RecordNotFoundException("Unable to find record in list.");
            }

            // The bottom check uses SortOrder rather than the index, so it depends on SortOrder
            // equalling index plus one, as the add and remove methods set it.
            if (TemplateTraits[currTraitIndex].SortOrder >= TemplateTraits.Count)
            {
                return false;  //already at the bottom
            }

            var currentTrait = TemplateTraits[currTraitIndex];
            var sortOrder = currentTrait.SortOrder;
            // The two neighbours swap SortOrder values; for example, the trait at index 1 with
            // SortOrder 2 becomes 3 and the trait at index 2 becomes 2.
            currentTrait.SortOrder = sortOrder + 1;    //traitBelow's sort order is one more then current

            var traitBelow = TemplateTraits[currTraitIndex + 1];
            traitBelow.SortOrder = sortOrder;

            try
            {
                // Removing the trait and then inserting it at index plus one swaps the two list
                // entries, so list order matches the new SortOrder values. A failure is logged and
                // rethrown.
                TemplateTraits.RemoveAt(currTraitIndex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                var errorMessage = $"Remove out of TemplateList failed for index:{currTraitIndex}";
                Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", errorMessage, ex.StackTrace);
                throw;
            }
            try
            {
                TemplateTraits.Insert(currTraitIndex + 1, currentTrait);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                var errorMessage = $"Insert into TemplateList failed for index:{currTraitIndex}";
                Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", errorMessage, ex.StackTrace);
                throw;
            }
            return true;
        }


        /// <summary>
        /// Validates the input data
        /// </summary>
        /// <returns></returns>
        public bool ValidateData()
        {
            // Only a non-empty name is required; the description and trait list are not checked.
            return !string.IsNullOrEmpty(CurrentTemplate.Name);
        }


        /// <summary>
        /// Moves the trait in list up
        /// </summary>
        /// <param name="trait"></param>
        public bool MoveTraitUp(SystemTraitTemplateInfo trait)
        {
            if (trait == null)
            {
                throw new ArgumentNullException("trait", "Must not be Null.");
            }

            //get currTraitIndex
            //swap it with the one above it
            var currTraitIndex = TemplateTraits.FindIndex(i => i.Name == trait.Name);
            if (currTraitIndex > TemplateTraits.Count || currTraitIndex < 0)
            {
                throw new Velviza.Frs.Database.Exceptions.RecordNotFoundException("Unable to find record in list.");
            }

            // This mirrors MoveTraitDown: SortOrder 1 means first, so nothing moves and false is
            // returned.
            if (TemplateTraits[currTraitIndex].SortOrder <= 1)
            {
                return false;  //already at the top
            }

            var currentTrait = TemplateTraits[currTraitIndex];
            var sortOrder = currentTrait.SortOrder;
            currentTrait.SortOrder = sortOrder - 1;    //traitAbove's sort order is one less then current

            // The trait swaps with the previous entry; for example, SortOrder 3 at index 2 becomes
            // 2 and the trait at index 1 becomes 3.
            var traitAbove = TemplateTraits[currTraitIndex - 1];
            traitAbove.SortOrder = sortOrder;

            try
            {
                TemplateTraits.RemoveAt(currTraitIndex);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                var errorMessage = $"Remove out of TemplateList failed for index:{currTraitIndex}";
                Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", errorMessage, ex.StackTrace);
                throw;
            }
            try
            {
                // After removal the entry goes back one slot earlier, which completes the swap
                // with the trait above.
                TemplateTraits.Insert(currTraitIndex - 1, currentTrait);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                var errorMessage = $"Insert into TemplateList failed for index:{currTraitIndex}";
                Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", errorMessage, ex.StackTrace);
                throw;
            }
            return true;
        }


        /// <summary>
        /// Saves edited or new template to the database
        /// </summary>
        public void SaveCurrentTemplate()
        {
            // Order matters: for a new template SaveMasterTemplate replaces CurrentTemplate with
            // the stored record, which gives the TemplateId that the detail rows need.
            SaveMasterTemplate();
            SaveTraitsToTemplate();
        }


        /// <summary>
        /// Removes the Traits of the template from the database before they are saved again
        /// </summary>
        private void RemoveTraitsFromTemplateInDatabase()
        {
            var db = FrsDatabase.Instance;
            List<SystemTraitTemplateInfo> traitTemplateRecords = null;
            // An unsaved template has nothing stored, so the method does nothing.
            if(CurrentTemplate.TemplateId > 0)
            {
                traitTemplateRecords = db.System.GetAllTraitsInTemplateAsList(CurrentTemplate.TemplateId);                
            }

            if (traitTemplateRecords != null)
            {
                foreach (var traitInfo in traitTemplateRecords)
                {
                    // Only rows the database reports as in the template are deleted. Each deletion
                    // failure is logged and the loop goes on with the next row.
                    if (!traitInfo.InTemplate) continue;
                    try
                    {
                        db.System.DeleteTemplatesDetailRecord(CurrentTemplate.TemplateId, traitInfo.TraitId);
                    }
                    catch (Exception ex)
                    {
                        var errorMessage =
                            string.Format("Unable to delete Record.TraitId:{0}TemplateId:{1}", traitInfo.TraitId,
                                          CurrentTemplate.TemplateId);
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("RemoveTraitException", ex.Message, ex.StackTrace);
                    }
                } //end foreach
            }            
        }



        private void SaveTraitsToTemplate()
        {
            var db = FrsDatabase.Instance;
            // Stored SortOrder is renumbered from 1 over assigned traits only, so gaps close; for
            // example, InTemplate flags true, false, true store orders 1 and 2.
            var currSortOrder = 1;

            //first remove the template's records from the database
            RemoveTraitsFromTemplateInDatabase();

            // Traits are written in TemplateTraits list order, which the move methods keep in step
            // with SortOrder.
            foreach (var templateTrait in TemplateTraits)
            {
                if (templateTrait.InTemplate)
                {
                    var templateDetails = new TemplateDetails
                        {
                            TraitId = templateTrait.TraitId,
                            TemplateId = CurrentTemplate.TemplateId,
                            SortOrder = templateTrait.SortOrder
                        };
                    // The in-memory SortOrder is replaced whenever it differs from the running
                    // count.
                    if (templateDetails.SortOrder != currSortOrder)
                    {
                        templateDetails.SortOrder = currSortOrder;
                    }
                    try
                    {
                        db.System.AddTemplateDetailsRecord(templateDetails);
                    }
                    catch (Velviza.Frs.Database.Exceptions.DuplicateRecordException)
                    {
                        //record already exists 

                        try
                        {
                            // A duplicate insert falls back to updating the existing row; any
                            // database failure on that update is rethrown.
                            db.System.UpdateTemplateDetailRecord(templateDetails);
                        }
                        catch (Velviza.Frs.Database.Exceptions.DatabaseException)
                        {
                            //oops something else is wrong

                            var errorMessage =
                                string.Format("Unable to update Record.TraitId:{0}TemplateId:{1}",
                                              templateDetails.TraitId,
                                              templateDetails.TemplateId);
                            throw;
                        }
                    }
                    currSortOrder++;
                }
                else
                {
                    try
                    {
                        // A trait not flagged as in the template has its detail row deleted. A
                        // missing row is ignored, and other database errors are logged and
                        // rethrown.
                        db.System.DeleteTemplatesDetailRecord(CurrentTemplate.TemplateId, templateTrait.TraitId);
                    }
                    catch (Velviza.Frs.Database.Exceptions.RecordNotFoundException)
                    {
                        //do nothing if not found                        
                    }
                    catch (Velviza.Frs.Database.Exceptions.DatabaseException ex)
                    {
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog("Unable to Delete TraitDetail record.Exception following.");
                        Velviza.FRS.Logger.ErrorLogger.WriteErrorToLog(ex.ExceptionName, ex.Message, ex.StackTrace);
                        throw;
                    }
                }
            }
        }

        private void SaveMasterTemplate()
        {
            //saves MasterTemplates
            var db = FrsDatabase.Instance;
            // An id above zero means the record exists and is updated; otherwise it is inserted.
            if (CurrentTemplate.TemplateId > 0)
            {
                db.System.UpdateMasterTemplateRecord(CurrentTemplate);
            }
            else
            {
                db.System.AddMasterTemplatesRecord(CurrentTemplate);
                // The record is read back by name to get the stored copy with its assigned
                // TemplateId, so the name must find the template just added.
                CurrentTemplate = db.System.ReadMasterTemplateByName(CurrentTemplate.Name);
            }
        }


        public bool SystemTraitInfoListContainsValue(List<SystemTraitTemplateInfo> list, string name)
        {
            // A null list counts as not containing the name; matching uses exact, case-sensitive
            // string equality.
            if (list == null) return false;
            foreach (var systemTraitInfo in list)
            {
                if (systemTraitInfo.Name == name)
                {
                    return true;
                }
            }
            return false;
        }

        private List<SystemTraitTemplateInfo> GetAllSystemTraitInfoAsList(MasterTemplates template)
        {
            var db = FrsDatabase.Instance;
            var retList = new List<SystemTraitTemplateInfo>();
            var result = db.System.ReadMasterTraits();

            // A null reader becomes a RecordNotFoundException, while an empty result gives an
            // empty list.
            if (result == null)
            {
                var errorMessage = string.Format("Unable to read system traits.");
                throw new Velviza.Frs.Database.Exceptions.RecordNotFoundException(errorMessage);
            }

            // The first record is taken after ReadFirst and the rest in the Read loop. Each gets
            // details with this template's id (0 with no template), SortOrder 0, and InTemplate
            // set by name membership in TemplateTraits.
            if(result.ReadFirst())
            {
                    //get the first from result before we loop using reader
                    var res1 = Velviza.Frs.Database.ConvertObject.ToTraitRecord(result);
                    var td1 = new TemplateDetails
                        {
                            TemplateId = template != null ? template.TemplateId : 0,
                            TraitId = res1.TraitId,
                            SortOrder = 0
                        };
                    var assigned = false;
                    // Reading TemplateTraits here loads it from the database on first use.
                    if(CurrentTemplate != null)
                    {
                        assigned = SystemTraitInfoListContainsValue(TemplateTraits, res1.Name);
                    }
                    
                    var sysinfo1 = new SystemTraitTemplateInfo(td1, res1){InTemplate = assigned};
                    retList.Add(sysinfo1);  

                    while(result.Read())
                    {
                        res1 = Velviza.Frs.Database.ConvertObject.ToTraitRecord(result);
                        assigned = false;
                        if (CurrentTemplate != null)
                        {
                            assigned = SystemTraitInfoListContainsValue(TemplateTraits, res1.Name);
                        }            

                        td1 = new TemplateDetails
                            {
                                TemplateId = template != null ? template.TemplateId : 0,
                                TraitId = res1.TraitId,
                                SortOrder = 0
                            };

                        sysinfo1 = new SystemTraitTemplateInfo(td1, res1) { InTemplate = assigned };
                        retList.Add(sysinfo1);           
                    }            
            }
            return retList;
        }

        /// <summary>
        /// Increments the sort order index and sorts based on that
        /// </summary>
        public void SortAllTraits()
        {
            SortAllTraits(true);
        }


        /// <summary>
        /// Sorts all traits by the current sort index
        /// </summary>
        /// <param name="incrementSortIndex"></param>
        public void SortAllTraits(bool incrementSortIndex)
        {
            if(incrementSortIndex)
            {
                // The index cycles 0, 1, 2, 3 and back to 0, so repeated calls step through the
                // four sort modes.
                _sortIndex = _sortIndex == 3 ? 0 : _sortIndex + 1;
            }
            switch(_sortIndex)
            {
                case 0: //name ascending
                    AllTraits.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
                case 1: //name descending
                    // The parameter names are swapped so the comparison runs reversed, giving Z to
                    // A; case 2 does the same for descending TraitId.
                    AllTraits.Sort((m2, m1) => m1.Name.CompareTo(m2.Name));
                    break;
                case 2: //id descending
                    AllTraits.Sort((m2, m1) => m1.TraitId.CompareTo(m2.TraitId));
                    break;
                case 3: //id ascending
                    AllTraits.Sort((m1, m2) => m1.TraitId.CompareTo(m2.TraitId));
                    break;
                // This is unreachable while _sortIndex stays within 0 to 3; it falls back to name
                // ascending.
                default:
                    AllTraits.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
            }
        }
    }
}
