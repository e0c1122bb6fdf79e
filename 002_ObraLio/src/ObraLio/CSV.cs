using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ObraLio
{
    public class CSV
    {
        /// <summary>
        /// Skips the first line as a header and the first field of each line. Line n after the
        /// header fills grid row n-1 from column 1. Rows and columns must already exist. A quoted
        /// field, as Write makes it, may hold commas, quotes and line breaks. Any error stops
        /// reading quietly, and cells already filled are kept.
        /// </summary>
        public static void Read(string path, DataGridView dgv)
        {
            try
            {
                List<string[]> lines = Records(System.IO.File.ReadAllText(path));
                int index = 0;
                foreach (string[] values in lines)
                {
                    if (index == 0)
                    {
                        index++;
                        continue;
                    }
                    int vIndex = 0;

                    foreach (string val in values)
                    {
                        if (vIndex > 0)
                            dgv.Rows[index - 1].Cells[vIndex].Value = val;
                        vIndex++;
                    }
                    index++;
                }
            }catch(Exception)
            {

            }
        }

        /// <summary>
        /// Splits text into lines of fields at commas and line breaks outside quotes. A field that
        /// starts with a quote runs to the closing quote, and two quotes inside it stand for one.
        /// </summary>
        static List<string[]> Records(string text)
        {
            List<string[]> records = new List<string[]>();
            List<string> fields = new List<string>();
            StringBuilder field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                    else quoted = false;
                }
                else if (c == '"' && field.Length == 0) quoted = true;
                else if (c == ',' || c == '\r' || c == '\n')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                    if (c == ',') continue;
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    records.Add(fields.ToArray());
                    fields.Clear();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || fields.Count > 0)
            {
                fields.Add(field.ToString());
                records.Add(fields.ToArray());
            }
            return records;
        }

        /// <summary>
        /// Quotes a field that holds a comma, a quote or a line break, doubling its quotes, so it
        /// reads back as one field.
        /// </summary>
        static string Field(object value)
        {
            string text = value.ToString();
            if (text.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0) return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// DataSource must be a DataTable. Writes column names, then one line per row. Returns
        /// false on an empty or null path, or on any error.
        /// </summary>
        public static bool Write(string path, DataGridView dgv)
        {
            bool result = true;
            try
            {
                if (path.Length == 0) return false;
                DataTable dsCSV = (DataTable)dgv.DataSource;
                StringBuilder sb = new StringBuilder();
                bool isStart = true;
                foreach (var x in dsCSV.Columns)
                {
                    if (isStart) sb.Append(Field(x));
                    else sb.Append("," + Field(x));
                    isStart = false;
                }
                sb.AppendLine();
                foreach (System.Data.DataRow dr in dsCSV.Rows)
                {
                    isStart = true;
                    foreach (var o in dr.ItemArray)
                    {
                        // DBNull turns into an empty field.
                        if (isStart) sb.Append(Field(o));
                        else sb.Append("," + Field(o));
                        isStart = false;
                    }
                    sb.AppendLine();
                }
                File.WriteAllText(path, sb.ToString());
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }
    }
}
