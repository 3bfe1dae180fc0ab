using System.Data.SqlServerCe;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.Database
{
    /// <summary>
    /// Turns the current row of a result set into a record.
    /// </summary>
    public static class ConvertObject
    {
        /// <summary>
        /// A row of Traits (ordinals 0 to 9).
        /// </summary>
        public static Trait ToTraitRecord(this SqlCeResultSet rs)
        {
            return new Trait
                       {
                           TraitId = rs.GetInt32(0),
                           Name = rs.GetString(1),
                           Description = rs.IsDBNull(2) ? string.Empty : rs.GetString(2),
                           Type = (Trait.TraitType)rs.GetInt32(3),
                           Length = rs.GetInt32(4),
                           Precision = rs.GetInt32(5),
                           DefaultValue = rs.IsDBNull(6) ? string.Empty : rs.GetString(6),
                           DataSource = (Trait.TraitDataSource)rs.GetInt32(7),
                           Repetitive = rs.GetBoolean(8),
                           SystemTrait = rs.GetBoolean(9)
                       };
        }

        /// <summary>
        /// A row of MasterTemplates.
        /// </summary>
        public static MasterTemplates ToMasterTemplateRecord(this SqlCeResultSet rs)
        {
            return new MasterTemplates
                       {
                           TemplateId = rs.GetInt32(0),
                           Name = rs.GetString(1),
                           Description = rs.IsDBNull(2) ? string.Empty : rs.GetString(2)
                       };
        }

        /// <summary>
        /// A row of Traits followed by its TraitTemplates columns (ordinals 10 to 15); a trait
        /// without a link gives a record that is not in the template.
        /// </summary>
        public static MapTraitTemplateInfo ToMapTraitTemplateInfoRecord(this SqlCeResultSet rs)
        {
            Trait trait = rs.ToTraitRecord();
            TraitTemplates link = null;
            if (!rs.IsDBNull(10))
            {
                link = new TraitTemplates
                           {
                               TemplateId = rs.GetInt32(10),
                               RepId = rs.GetSqlDateTime(11),
                               TraitId = rs.GetInt32(12),
                               SortOrder = rs.GetInt32(13),
                               Visible = rs.GetBoolean(14),
                               Editable = rs.GetBoolean(15)
                           };
            }
            return new MapTraitTemplateInfo(link, trait);
        }
    }
}
