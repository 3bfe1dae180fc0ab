using System.Globalization;
using System.IO;
using Velviza.Frs.Database;
using Velviza.Frs.Database.Data;
using Velviza.Frs.Database.DataImport;

namespace Velviza.FRS.Database.Export
{
    /// <summary>
    /// Writes the master traits to &lt;directory&gt;\&lt;OutputFileName&gt;.csv, in the form TraitImporter reads.
    /// </summary>
    public class TraitExporter
    {
        private const string CsvExtension = ".csv";

        private readonly SystemDatabase _systemDatabase;
        private readonly string _directory;
        private readonly CultureInfo _culture;

        /// <summary>
        /// Initializes a new instance of the <see cref="TraitExporter"/> class.
        /// </summary>
        /// <param name="systemDatabase">The connected system database.</param>
        /// <param name="fileName">The output file name without extension.</param>
        /// <param name="directory">The output directory.</param>
        /// <param name="culture">The culture giving the list separator and the number format.</param>
        public TraitExporter(SystemDatabase systemDatabase, string fileName, string directory, CultureInfo culture)
        {
            _systemDatabase = systemDatabase;
            _directory = directory;
            _culture = culture;
            OutputFileName = fileName;
        }

        public string OutputFileName { get; set; }

        public string FullOutputPath
        {
            get { return Path.Combine(_directory, OutputFileName + CsvExtension); }
        }

        public void ExportTraits()
        {
            string separator = _culture.TextInfo.ListSeparator;
            Directory.CreateDirectory(_directory);
            using (var writer = new StreamWriter(FullOutputPath))
            {
                writer.WriteLine(CsvText.Join(TraitCsv.Columns, separator));
                foreach (Trait trait in _systemDatabase.GetMasterTraitRecordsAsList())
                {
                    writer.WriteLine(CsvText.Join(TraitCsv.ToFields(trait, _culture), separator));
                }
            }
        }
    }
}
