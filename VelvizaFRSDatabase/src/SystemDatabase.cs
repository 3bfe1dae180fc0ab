using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Data.SqlTypes;
using System.IO;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database
{
    /// <summary>
    /// The system database (master.sdf): the map catalogue, the master traits and the master
    /// templates with their trait lists.
    /// </summary>
    public class SystemDatabase
    {
        private const string TraitSelect = "SELECT TraitId, Name, Description, Type, Length, Precision, DefaultValue, " +
                                           "DataSource, Repetitive, SystemTrait FROM Traits";

        private readonly SqlCeStore _store = new SqlCeStore();

        internal SqlCeConnection Connection
        {
            get { return _store.Connection; }
        }

        internal SqlCeStore Store
        {
            get { return _store; }
        }

        public bool IsConnected
        {
            get { return _store.IsConnected; }
        }

        /// <summary>
        /// True when the connected master.sdf was made by an older version of the layer.
        /// </summary>
        public bool IsOlderDatabase
        {
            get { return _store.IsOlderDatabase; }
        }

        /// <summary>
        /// Connects master.sdf, creating it (and its folder) when it does not exist yet.
        /// </summary>
        public void Connect(string sdfPath)
        {
            if (!string.IsNullOrEmpty(sdfPath) && !File.Exists(sdfPath))
            {
                _store.Create(sdfPath, Schema.SystemTables);
                return;
            }
            _store.Connect(sdfPath);
        }

        public void Disconnect()
        {
            _store.Disconnect();
        }

        #region Map catalogue

        public void AddMapInfoRecord(MapInfo mapInfo)
        {
            _store.Execute("INSERT INTO MapInfo (Name, Path, Description, CreationDate) VALUES (@p0, @p1, @p2, @p3)",
                           mapInfo.Name, mapInfo.Path, mapInfo.Description,
                           mapInfo.CreationDate.IsNull ? new SqlDateTime(DateTime.Now) : mapInfo.CreationDate);
        }

        /// <summary>
        /// The catalogue entry of a map; null when there is none.
        /// </summary>
        public MapInfo ReadMapInfoRecord(string name)
        {
            List<MapInfo> found = _store.List(ToMapInfo, "SELECT Name, Path, Description, CreationDate FROM MapInfo WHERE Name = @p0", name);
            return found.Count == 0 ? null : found[0];
        }

        /// <summary>
        /// Rewrites the entry stored under oldName, which may rename it.
        /// </summary>
        public void UpdateMapInfoRecord(string oldName, MapInfo mapInfo)
        {
            _store.ExecuteExisting("Map " + oldName,
                                   "UPDATE MapInfo SET Name = @p0, Path = @p1, Description = @p2, CreationDate = @p3 WHERE Name = @p4",
                                   mapInfo.Name, mapInfo.Path, mapInfo.Description, mapInfo.CreationDate, oldName);
        }

        /// <summary>
        /// Removes an entry; a missing entry is no error.
        /// </summary>
        public void DeleteMapInfoRecord(string name)
        {
            _store.Execute("DELETE FROM MapInfo WHERE Name = @p0", name);
        }

        public List<MapInfo> GetMapsAsList()
        {
            return _store.List(ToMapInfo, "SELECT Name, Path, Description, CreationDate FROM MapInfo ORDER BY Name");
        }

        private static MapInfo ToMapInfo(SqlCeResultSet rs)
        {
            return new MapInfo
                       {
                           Name = rs.GetString(0),
                           Path = rs.IsDBNull(1) ? string.Empty : rs.GetString(1),
                           Description = rs.IsDBNull(2) ? string.Empty : rs.GetString(2),
                           CreationDate = rs.GetSqlDateTime(3)
                       };
        }

        #endregion

        #region Master traits

        /// <summary>
        /// Adds a master trait and sets its new id on it.
        /// </summary>
        public void AddTraitRecord(Trait trait)
        {
            trait.TraitId = InsertTrait(_store, trait);
        }

        internal static int InsertTrait(SqlCeStore store, Trait trait)
        {
            return store.Insert("INSERT INTO Traits (Name, Description, Type, Length, Precision, DefaultValue, DataSource, " +
                                "Repetitive, SystemTrait) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                                trait.Name, trait.Description, trait.Type, trait.Length, trait.Precision,
                                trait.DefaultValue, trait.DataSource, trait.Repetitive, trait.SystemTrait);
        }

        internal static void UpdateTrait(SqlCeStore store, Trait trait)
        {
            store.ExecuteExisting("Trait " + trait.TraitId,
                                  "UPDATE Traits SET Name = @p0, Description = @p1, Type = @p2, Length = @p3, Precision = @p4, " +
                                  "DefaultValue = @p5, DataSource = @p6, Repetitive = @p7, SystemTrait = @p8 WHERE TraitId = @p9",
                                  trait.Name, trait.Description, trait.Type, trait.Length, trait.Precision,
                                  trait.DefaultValue, trait.DataSource, trait.Repetitive, trait.SystemTrait, trait.TraitId);
        }

        public void UpdateMasterTraitRecord(Trait trait)
        {
            UpdateTrait(_store, trait);
        }

        /// <summary>
        /// Removes a master trait and its places in the master templates.
        /// </summary>
        public void DeleteMasterTraitsRecord(int traitId)
        {
            _store.ExecuteExisting("Trait " + traitId, "DELETE FROM Traits WHERE TraitId = @p0", traitId);
        }

        /// <summary>
        /// All master traits by name, as a result set of the Traits columns.
        /// </summary>
        public SqlCeResultSet ReadMasterTraits()
        {
            return _store.Query(TraitSelect + " ORDER BY Name");
        }

        public List<Trait> GetMasterTraitRecordsAsList()
        {
            return _store.List(ConvertObject.ToTraitRecord, TraitSelect + " ORDER BY Name");
        }

        #endregion

        #region Master templates

        /// <summary>
        /// Adds a master template; the caller reads it back by name for its id.
        /// </summary>
        public void AddMasterTemplatesRecord(MasterTemplates template)
        {
            template.TemplateId = _store.Insert("INSERT INTO MasterTemplates (Name, Description) VALUES (@p0, @p1)",
                                                template.Name, template.Description);
        }

        public void UpdateMasterTemplateRecord(MasterTemplates template)
        {
            _store.ExecuteExisting("Template " + template.TemplateId,
                                   "UPDATE MasterTemplates SET Name = @p0, Description = @p1 WHERE TemplateId = @p2",
                                   template.Name, template.Description, template.TemplateId);
        }

        /// <summary>
        /// Removes a master template and its trait list.
        /// </summary>
        public void DeleteMasterTemplatesRecord(int templateId)
        {
            _store.ExecuteExisting("Template " + templateId, "DELETE FROM MasterTemplates WHERE TemplateId = @p0", templateId);
        }

        public MasterTemplates ReadMasterTemplateByName(string name)
        {
            return _store.Single(ConvertObject.ToMasterTemplateRecord, "Template " + name,
                                 "SELECT TemplateId, Name, Description FROM MasterTemplates WHERE Name = @p0", name);
        }

        /// <summary>
        /// All master templates by name, as a result set of TemplateId, Name, Description.
        /// </summary>
        public SqlCeResultSet ReadMasterTemplates()
        {
            return _store.Query("SELECT TemplateId, Name, Description FROM MasterTemplates ORDER BY Name");
        }

        public void AddTemplateDetailsRecord(TemplateDetails details)
        {
            _store.Execute("INSERT INTO TemplateDetails (TemplateId, TraitId, SortOrder) VALUES (@p0, @p1, @p2)",
                           details.TemplateId, details.TraitId, details.SortOrder);
        }

        public void UpdateTemplateDetailRecord(TemplateDetails details)
        {
            _store.ExecuteExisting("Trait " + details.TraitId + " of template " + details.TemplateId,
                                   "UPDATE TemplateDetails SET SortOrder = @p0 WHERE TemplateId = @p1 AND TraitId = @p2",
                                   details.SortOrder, details.TemplateId, details.TraitId);
        }

        public void DeleteTemplatesDetailRecord(int templateId, int traitId)
        {
            _store.ExecuteExisting("Trait " + traitId + " of template " + templateId,
                                   "DELETE FROM TemplateDetails WHERE TemplateId = @p0 AND TraitId = @p1", templateId, traitId);
        }

        /// <summary>
        /// The master traits of a template in their sort order.
        /// </summary>
        public List<SystemTraitTemplateInfo> GetAllTraitsInTemplateAsList(int templateId)
        {
            return _store.List(
                rs => new SystemTraitTemplateInfo(
                          new TemplateDetails { TemplateId = rs.GetInt32(10), TraitId = rs.GetInt32(0), SortOrder = rs.GetInt32(11) },
                          rs.ToTraitRecord()),
                "SELECT t.TraitId, t.Name, t.Description, t.Type, t.Length, t.Precision, t.DefaultValue, t.DataSource, " +
                "t.Repetitive, t.SystemTrait, d.TemplateId, d.SortOrder FROM TemplateDetails d " +
                "JOIN Traits t ON t.TraitId = d.TraitId WHERE d.TemplateId = @p0 ORDER BY d.SortOrder",
                templateId);
        }

        #endregion
    }
}
