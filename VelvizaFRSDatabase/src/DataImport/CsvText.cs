/*
 * Turns one text line into trimmed fields and back. Split walks the line once and tracks whether
 * it is inside quotes. Join quotes only the fields that hold the separator or a quote.
 */
using System.Collections.Generic;
using System.Text;

namespace Velviza.Frs.Database.DataImport
{
    /// <summary>
    /// Splits and joins the lines of the CSV files the layer reads and writes, with the list
    /// separator of the culture in use; fields holding the separator or quotes are quoted.
    /// </summary>
    internal static class CsvText
    {
        /// <summary>
        /// Fields are trimmed after reading, quoted ones too. A line always gives at least one
        /// field, so an empty line yields one empty string.
        /// </summary>
        public static List<string> Split(string line, string separator)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    // Inside quotes, a doubled quote stands for one literal quote, and the index
                    // skips the second one.
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        // A lone quote closes the quoted part. Any later characters before the
                        // separator are still appended.
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"' && field.Length == 0)
                {
                    // A quote opens quoting only as the field's first character; elsewhere it is
                    // kept as text.
                    quoted = true;
                }
                else if (string.CompareOrdinal(line, i, separator, 0, separator.Length) == 0)
                {
                    // The separator may be several characters long. CompareOrdinal matches it at
                    // i, and the index jumps to its last character. Example with ";": a;"b;c"
                    // gives a and b;c.
                    fields.Add(field.ToString().Trim());
                    field.Length = 0;
                    i += separator.Length - 1;
                }
                else
                {
                    field.Append(c);
                }
            }
            // The last field has no separator after it, so it is added here.
            fields.Add(field.ToString().Trim());
            return fields;
        }

        public static string Join(IEnumerable<string> fields, string separator)
        {
            var line = new StringBuilder();
            bool first = true;
            foreach (string field in fields)
            {
                if (!first)
                {
                    line.Append(separator);
                }
                first = false;
                string text = field ?? string.Empty;
                // Example with ",": a"b is written as "a""b" and x,y as "x,y". A null field is
                // written empty.
                line.Append(text.Contains(separator) || text.Contains("\"")
                                ? "\"" + text.Replace("\"", "\"\"") + "\""
                                : text);
            }
            return line.ToString();
        }
    }
}
