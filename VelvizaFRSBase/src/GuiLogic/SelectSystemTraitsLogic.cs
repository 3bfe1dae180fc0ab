/*
 * Lists the master traits whose names no map trait uses yet, sorted by name, beside a parallel
 * array of per-row selection flags. Both are built lazily. ClearLists makes the list reload, and
 * DeleteTrait or ResizeRowSelected keep the flags aligned after the list changes. Save adds every
 * flagged trait to the map.
 */
using System;
using System.Collections.Generic;

using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;
using Velviza.FRS.Logger;

namespace Velviza.FRS.Base.GuiLogic
{
  public class SelectSystemTraitsLogic
  {
    #region Fields
    /// <summary>
    /// One flag per entry of AllSystemTraits, matched by index.
    /// </summary>
    bool[] _rowSelected;
    List<Trait> _traits;

    /// <summary>
    /// Holds the exception message whenever DeleteTrait returns false; this class never clears it.
    /// </summary>
    public string LastErrorMessage;
    #endregion

    #region Properties
    public List<Trait> AllSystemTraits
    {
      get
      {
        // An empty list counts as not loaded, so an empty result is fetched again on every access.
        if (_traits == null || _traits.Count == 0)
        {
          _traits = GetAllSystemTraitsMinusMapTraits();
        }
        return _traits;
      }
    }

    public bool[] RowSelected
    {
      get
      {
        if (_rowSelected == null)
        {
          _rowSelected = new bool[AllSystemTraits.Count];
        }
        return _rowSelected;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// The next AllSystemTraits read reloads the list because it is now empty; the selection flags
    /// stay as they are.
    /// </summary>
    public void ClearLists()
    {
      if(_traits != null)
      {
        _traits.Clear();
      }
    }

    public bool DeleteTrait(int index)
    {
      if (index < 0)
      {
        throw new ArgumentOutOfRangeException("index", "Index must be zero or greater.");
      }

      try
      {
        FrsDatabase.Instance.System.DeleteMasterTraitsRecord(_traits[index].TraitId);
      }
      catch (RecordNotFoundException)
      {
        ErrorLogger.WriteErrorToLog("Tried to delete trait at index{0} but it was not found.", index);
        // Ignore not found error since we're deleting.
      }
      catch (DatabaseException e)
      {
        ErrorLogger.WriteErrorToLog(e.ExceptionName, e.Message, e.StackTrace);
        LastErrorMessage = e.Message;
        return false;
      }

      try
      {
        _traits.RemoveAt(index);
      }
      catch (ArgumentOutOfRangeException e)
      {
        ErrorLogger.WriteErrorToLog("ArgumentOutOfRangeException", e.Message, e.StackTrace);
        LastErrorMessage = e.Message;
        return false;
      }

      // Sized after the removal, and the loop copies each old flag except the one at index.
      // Example: flags [a,b,c,d] with index 1; max jumps from 1 to 2, giving [a,c,d].
      bool[] deleteRowSelected = new bool[AllSystemTraits.Count];

      int max = 0;
      for(int x = 0; x < deleteRowSelected.Length; x++)
      {   
        if(max == index)
        {
          max++;
        }    
        deleteRowSelected[x] = _rowSelected[max];
        max++;
      }
      
      _rowSelected = deleteRowSelected;

      return true;
    }

    /// <summary>
    /// Keeps existing flags up to the new length and pads with false; flags past the new length
    /// are dropped.
    /// </summary>
    public void ResizeRowSelected()
    {
      bool[] selected = new bool[AllSystemTraits.Count];

      if (_rowSelected != null && _rowSelected.Length > 0)
      {
        Array.Copy(_rowSelected, selected, Math.Min(_rowSelected.Length, selected.Length));
      }

      _rowSelected = selected;
    }

    /// <summary>
    /// Other database errors propagate and stop the loop, leaving earlier traits already added.
    /// </summary>
    public void Save()
    {
      for (int i = 0; i < AllSystemTraits.Count; i++)
      {
        if (RowSelected[i])
        {
          try
          {
            FrsDatabase.Instance.Map.AddTraitRecord(AllSystemTraits[i]);
          }
          catch (DuplicateRecordException)
          {
            // Duplcates are intentionally ignored
          }
        }
      }
    }

    static List<Trait> GetAllSystemTraitsMinusMapTraits()
    {
      List<Trait> systemTraitsMinusMapTraits = new List<Trait>();
      List<Trait> systemTraits = FrsDatabase.Instance.System.GetMasterTraitRecordsAsList();
      List<MapTraitTemplateInfo> mapTraits = FrsDatabase.Instance.Map.GetAllTraitsAsList(-1);

      foreach (Trait traitOriginal in systemTraits)
      {
        // "loop variables must never be modified" since we want Resharper intergration...
        Trait traitCopy = traitOriginal;
          

        // CompareTo is culture-sensitive, and a result of 0 means a map trait with that name hides
        // the system trait.
        int foundIndex = mapTraits.FindIndex(t => t.Name.CompareTo(traitCopy.Name) == 0);

        if (foundIndex < 0)
        {
          systemTraitsMinusMapTraits.Add(traitOriginal);
        }
      }

      // Row indexes, and so RowSelected, follow this name order.
      systemTraitsMinusMapTraits.Sort((t1, t2) => t1.Name.CompareTo(t2.Name));

      return systemTraitsMinusMapTraits;
    }
    #endregion
  }
}
