/*
 * Maps a Trait to the eight fields of one CSV line and back, by position. ToFields writes them in
 * the order of Columns, and FromFields reads them by the same indices. Numbers use the given
 * culture, enums are written and read by member name, and Repetitive is written as True or False.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Velviza.Frs.Database.Data;

namespace Velviza.Frs.Database.DataImport
{
    /// <summary>
    /// The columns of a trait CSV file, written by TraitExporter and read by TraitImporter.
    /// </summary>
    internal static class TraitCsv
    {
        /// <summary>
        /// The header line of a trait file, which TraitImporter compares ignoring case. Any change
        /// of order must also be made in ToFields and FromFields.
        /// </summary>
        public static readonly string[] Columns =
            {"Name", "Description", "Type", "Length", "Precision", "DefaultValue", "DataSource", "Repetitive"};

        public static IEnumerable<string> ToFields(Trait trait, CultureInfo culture)
        {
            // Convert.ToString gives an empty string for a null DefaultValue. Enum and bool values
            // are written by name, which ParseEnum and bool.Parse read back.
            return new[]
                       {
                           trait.Name, trait.Description, trait.Type.ToString(), trait.Length.ToString(culture),
                           trait.Precision.ToString(culture), Convert.ToString(trait.DefaultValue, culture), trait.DataSource.ToString(), trait.Repetitive.ToString()
                       };
        }

        /// <summary>
        /// Reads a trait from the fields of a line; a field that does not parse raises FormatException.
        /// </summary>
        public static Trait FromFields(IList<string> fields, CultureInfo culture)
        {
            // A line must have exactly eight fields and a non-empty name. A trailing extra
            // separator makes nine fields and is rejected.
            if (fields.Count != Columns.Length || fields[0].Length == 0)
            {
                throw new FormatException("A trait line needs " + Columns.Length + " fields and a name.");
            }
            // DefaultValue is read back as the string that was written, whatever its type was.
            return new Trait
                       {
                           Name = fields[0],
                           Description = fields[1],
                           Type = ParseEnum<Trait.TraitType>(fields[2]),
                           Length = int.Parse(fields[3], NumberStyles.Integer, culture),
                           Precision = int.Parse(fields[4], NumberStyles.Integer, culture),
                           DefaultValue = fields[5],
                           DataSource = ParseEnum<Trait.TraitDataSource>(fields[6]),
                           Repetitive = bool.Parse(fields[7])
                       };
        }

        private static T ParseEnum<T>(string text)
        {
            // Only an exact, case-sensitive member name passes; a number such as 1 does not.
            if (!Enum.IsDefined(typeof(T), text))
            {
                throw new FormatException("Unknown value: " + text);
            }
            return (T)Enum.Parse(typeof(T), text);
        }
    }
}
