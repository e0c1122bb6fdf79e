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
        /// header fills grid row n-1 from column 1. Rows and columns must already exist. Any error
        /// stops reading quietly, and cells already filled are kept.
        /// </summary>
        public static void Read(string path, DataGridView dgv)
        {
            List<string> list = new List<string>();

            try
            {
                string[] lines = System.IO.File.ReadAllLines(path);
                int index = 0;
                foreach (string line in lines)
                {
                    string[] values = line.Split(',');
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
                    if (isStart) sb.Append(x.ToString());
                    else sb.Append("," + x.ToString());
                    isStart = false;
                }
                sb.AppendLine();
                foreach (System.Data.DataRow dr in dsCSV.Rows)
                {
                    isStart = true;
                    foreach (var o in dr.ItemArray)
                    {
                        // DBNull turns into an empty field.
                        if (isStart) sb.Append(o.ToString());
                        else sb.Append("," + o.ToString());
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
