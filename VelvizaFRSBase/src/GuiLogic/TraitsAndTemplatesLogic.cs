/*
 * Keeps in-memory lists of master templates and traits for a GUI. Each list is loaded from the
 * database the first time it is read, then sorted by name. Each list has its own sort index, which
 * toggles between A-to-Z (0) and Z-to-A (1), and a shared array of localized captions describes
 * the current order. The delete methods remove the database record first and then the list entry
 * at the same index, so the index must refer to the list as it is currently sorted. A failed
 * delete is logged and its message is kept in LastErrorMessage. The Reload methods drop a list so
 * that the next property read fetches it again.
 */
using System;
using System.Collections.Generic;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Base.GuiLogic
{
    public class TraitsAndTemplatesLogic
    {
        private readonly FrsDatabase _database;
        /// <summary>
        /// Built once and shared by both caption properties; index 0 holds the A-to-Z caption and
        /// index 1 the Z-to-A caption, matching the values of the two sort indices.
        /// </summary>
        private string[] _sortText;
        private List<MasterTemplates> _templates;
        /// <summary>
        /// 0 sorts templates ascending by Name and 1 sorts them descending; the trait index below
        /// uses the same values.
        /// </summary>
        private int _templateSortIndex;
        private List<Trait> _traits;
        private int _traitSortIndex;

        /// <summary>
        /// Set only when a delete returns false, and never cleared on success, so it may still hold
        /// an older message.
        /// </summary>
        public string LastErrorMessage;


        
        public TraitsAndTemplatesLogic()
        {
            _database = FrsDatabase.Instance;
            _traitSortIndex = 0;
            _templateSortIndex = 0;
        }

        
        /// <summary>
        /// The first read calls LoadTemplates, which also applies the current sort order; later
        /// reads return the same list object.
        /// </summary>
        public List<MasterTemplates> Templates
        {
            get
            {
                if (_templates == null)
                {
                    LoadTemplates();
                }
                return _templates;
            }
        }

        
        public string TemplatesSortText
        {
            get
            {
                if (_sortText == null)
                {
                    _sortText = new[] {FrsBase.GetResourceString("AToZSort"), FrsBase.GetResourceString("ZToASort")};
                }
                return _sortText[_templateSortIndex];
            }
        }

        
        /// <summary>
        /// Loaded lazily in the same way as Templates, but through _database.System rather than
        /// FrsBase.
        /// </summary>
        public List<Trait> Traits
        {
            get
            {
                if (_traits == null)
                {
                    LoadTraits();
                }
                return _traits;
            }
        }

        
        public string TraitSortText
        {
            get
            {
                if (_sortText == null)
                {
                    _sortText = new[] {FrsBase.GetResourceString("AToZSort"), FrsBase.GetResourceString("ZToASort")};
                }
                return _sortText[_traitSortIndex];
            }
        }


        /// <summary>
        /// A negative index throws at once. If the record is already missing from the database,
        /// this is logged and treated as success, and the list entry is still removed. Any other
        /// DatabaseException leaves the list untouched and returns false.
        /// </summary>
        public bool DeleteTemplate(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", @"Index must be zero or greater.");
            }
            try
            {
                _database.System.DeleteMasterTemplatesRecord(_templates[index].TemplateId);
            }
            catch (RecordNotFoundException)
            {
                ErrorLogger.WriteErrorToLog("Tried to delete template at index{0} but it was not found.", index);
            }
            catch (DatabaseException exception)
            {
                ErrorLogger.WriteErrorToLog(exception.ExceptionName, exception.Message, exception.StackTrace);
                LastErrorMessage = exception.Message;
                return false;
            }
            // Runs only after the database step succeeded or reported the record missing, so the
            // list never loses an entry whose record is still stored.
            try
            {
                _templates.RemoveAt(index);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", exception.Message, exception.StackTrace);
                LastErrorMessage = exception.Message;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Follows the same steps and outcomes as DeleteTemplate, applied to traits and the trait
        /// table.
        /// </summary>
        public bool DeleteTrait(int index)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index", @"Index must be zero or greater.");
            }
            try
            {
                _database.System.DeleteMasterTraitsRecord(_traits[index].TraitId);
            }
            catch (RecordNotFoundException)
            {
                ErrorLogger.WriteErrorToLog("Tried to delete trait at index{0} but it was not found.", index);
            }
            catch (DatabaseException exception)
            {
                ErrorLogger.WriteErrorToLog(exception.ExceptionName, exception.Message, exception.StackTrace);
                LastErrorMessage = exception.Message;
                return false;
            }
            try
            {
                _traits.RemoveAt(index);
            }
            catch (ArgumentOutOfRangeException exception)
            {
                ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", exception.Message, exception.StackTrace);
                LastErrorMessage = exception.Message;
                return false;
            }
            return true;
        }

        
        /// <summary>
        /// Clear also empties the list object that any caller obtained earlier from Templates;
        /// setting the field to null makes the next read call LoadTemplates.
        /// </summary>
        public void ReloadTemplates()
        {
            _templates.Clear();
            _templates = null;
        }

        
        public void ReloadTraits()
        {
            _traits.Clear();
            _traits = null;
        }

        
        /// <summary>
        /// When true, advances the index from 0 to 1 or from 1 back to 0 before sorting; when
        /// false, re-applies the current order without changing it.
        /// </summary>
        public void SortTemplatesList(bool increaseSortIndex)
        {
            if (increaseSortIndex)
            {
                if (_templateSortIndex == 1)
                {
                    _templateSortIndex = 0;
                }
                else
                {
                    _templateSortIndex++;
                }
            }
            switch (_templateSortIndex)
            {
                case 0:
                    _templates.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
                case 1:
                    // The lambda names its parameters in swapped order, so each comparison runs
                    // second against first and the list comes out Z-to-A.
                    _templates.Sort((m2, m1) => m1.Name.CompareTo(m2.Name));
                    break;
                default:
                    _templates.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
            }
        }
        
        public void SortTraitsList(bool increaseSortIndex)
        {
            if (increaseSortIndex)
            {
                if (_traitSortIndex == 1)
                {
                    _traitSortIndex = 0;
                }
                else
                {
                    _traitSortIndex++;
                }
            }
            switch (_traitSortIndex)
            {
                case 0:
                    _traits.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
                case 1:
                    _traits.Sort((m2, m1) => m1.Name.CompareTo(m2.Name));
                    break;
                default:
                    _traits.Sort((m1, m2) => m1.Name.CompareTo(m2.Name));
                    break;
            }
        }
        
        private void LoadTemplates()
        {
            _templates = FrsBase.GetMasterTemplatesAsList();
            // Passing false keeps the order already chosen, so a list chosen as Z-to-A stays
            // Z-to-A after ReloadTemplates.
            SortTemplatesList(false);
        }

        
        private void LoadTraits()
        {
            _traits = _database.System.GetMasterTraitRecordsAsList();
            SortTraitsList(false);
        }
    }
}
