using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using FileHelpers;

namespace Quaberia.SAAS.Peoplevox.Helpers
{
    /// <summary>
    /// Turns the CSV that Peoplevox exchanges into records and back. The first line of the CSV
    /// names the columns; a column is read into the field of the same name, ignoring case, spaces
    /// and underscores (e.g. "Item code" fills Item_code or ItemCode). Records are written with a
    /// header line of their field names, in FileHelpers' field order.
    /// </summary>
    public class PeoplevoxSerializeHelper
    {
        /// <summary>
        /// Reads the records of the CSV; columns without a field are skipped and fields without a
        /// column are left empty.
        /// </summary>
        public ListOfPVXObject Serialize<PVXObject, ListOfPVXObject>(string csv)
            where PVXObject : class, new()
            where ListOfPVXObject : List<PVXObject>, new()
        {
            var records = new ListOfPVXObject();
            var rows = ParseCsv(csv);

            if (rows.Count < 2)
                return records;

            var engine = new FileHelperEngine<PVXObject>();
            var fields = Fields(typeof(PVXObject), engine.Options.FieldsNames);
            var header = rows[0].Select(Normalise).ToList();
            var columns = fields.Select(f => header.IndexOf(Normalise(f.Name))).ToArray();

            // Each row is rewritten in the field order of the record, so FileHelpers converts the
            // values (numbers, nullable values, booleans) as it reads them.
            var text = new StringBuilder();
            foreach (var row in rows.Skip(1))
            {
                text.AppendLine(string.Join(",", fields.Select((f, i) => Write(f, columns[i] >= 0 && columns[i] < row.Length ? row[columns[i]] : ""))));
            }

            records.AddRange(engine.ReadString(text.ToString()));
            return records;
        }

        /// <summary>
        /// Writes the records as CSV, with a header line of the field names.
        /// </summary>
        public string DeserializeRecordsToCsv<PVXObject>(IEnumerable<PVXObject> records)
            where PVXObject : class
        {
            var engine = new FileHelperEngine<PVXObject>();
            engine.HeaderText = string.Join(",", engine.Options.FieldsNames);
            return engine.WriteString(records);
        }

        /// <summary>
        /// True when the CSV has a header and at least one record, and every line has as many
        /// values as the header.
        /// </summary>
        public bool ValidateCSV(string csv)
        {
            List<string[]> rows;

            try
            {
                rows = ParseCsv(csv);
            }
            catch (FormatException)
            {
                return false;
            }

            return rows.Count > 1 && rows.All(r => r.Length == rows[0].Length);
        }

        /// <summary>
        /// The column name as it is compared: lower case, letters and digits only.
        /// </summary>
        public static string Normalise(string name)
        {
            return new string((name ?? "").Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());
        }

        /// <summary>
        /// Splits CSV text into lines of values; a quoted value may hold commas, line breaks and
        /// doubled quotes.
        /// </summary>
        public static List<string[]> ParseCsv(string csv)
        {
            var rows = new List<string[]>();
            var row = new List<string>();
            var value = new StringBuilder();
            bool quoted = false, any = false;
            csv = csv ?? "";

            for (int i = 0; i < csv.Length; i++)
            {
                char c = csv[i];

                if (quoted)
                {
                    if (c == '"' && i + 1 < csv.Length && csv[i + 1] == '"') { value.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else value.Append(c);
                }
                else if (c == '"') { quoted = true; any = true; }
                else if (c == ',') { row.Add(value.ToString()); value.Clear(); any = true; }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
                    if (any || value.Length > 0) { row.Add(value.ToString()); rows.Add(row.ToArray()); }
                    row = new List<string>(); value.Clear(); any = false;
                }
                else { value.Append(c); any = true; }
            }

            if (quoted)
                throw new FormatException("The CSV ends inside a quoted value.");

            if (any || value.Length > 0) { row.Add(value.ToString()); rows.Add(row.ToArray()); }

            return rows;
        }

        private static List<FieldInfo> Fields(Type type, string[] names)
        {
            return names.Select(n => type.GetField(n, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)).ToList();
        }

        private static string Write(FieldInfo field, string value)
        {
            // Quoted fields are always read with quotes; the others are taken as they are.
            return field.GetCustomAttribute<FieldQuotedAttribute>() != null ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }
}
