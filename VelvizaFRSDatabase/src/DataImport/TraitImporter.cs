using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.Exceptions;

namespace Velviza.Frs.Database.DataImport
{
    /// <summary>
    /// Reads a trait CSV file (as TraitExporter writes it) into the master traits: a trait whose
    /// name is there already is updated, any other is added.
    /// </summary>
    public class TraitImporter
    {
        private readonly string _csvPath;
        private readonly CultureInfo _culture;

        /// <summary>
        /// Initializes a new instance of the <see cref="TraitImporter"/> class.
        /// </summary>
        /// <param name="csvPath">The trait file.</param>
        /// <param name="culture">The culture giving the list separator and the number format.</param>
        public TraitImporter(string csvPath, CultureInfo culture)
        {
            _csvPath = csvPath;
            _culture = culture;
        }

        /// <summary>
        /// The whole file is read first, so a malformed file changes nothing.
        /// </summary>
        public void Import(SystemDatabase systemDatabase)
        {
            string separator = _culture.TextInfo.ListSeparator;
            string[] lines = File.ReadAllLines(_csvPath).Where(l => l.Trim().Length > 0).ToArray();
            if (lines.Length == 0 || !CsvText.Split(lines[0], separator).SequenceEqual(TraitCsv.Columns, StringComparer.OrdinalIgnoreCase))
            {
                throw new TraitImportException("The file is not a trait file: its first line must be " + string.Join(separator, TraitCsv.Columns));
            }
            var traits = new List<Trait>();
            for (int i = 1; i < lines.Length; i++)
            {
                try
                {
                    traits.Add(TraitCsv.FromFields(CsvText.Split(lines[i], separator), _culture));
                }
                catch (FormatException ex)
                {
                    throw new TraitImportException(string.Format("Line {0} of the trait file is not valid: {1}", i + 1, ex.Message), ex);
                }
            }

            Dictionary<string, Trait> existing = systemDatabase.GetMasterTraitRecordsAsList()
                .ToDictionary(t => t.Name, StringComparer.OrdinalIgnoreCase);
            foreach (Trait trait in traits)
            {
                Trait old;
                if (existing.TryGetValue(trait.Name, out old))
                {
                    trait.TraitId = old.TraitId;
                    trait.SystemTrait = old.SystemTrait;
                    systemDatabase.UpdateMasterTraitRecord(trait);
                }
                else
                {
                    systemDatabase.AddTraitRecord(trait);
                    existing[trait.Name] = trait;
                }
            }
        }
    }
}
