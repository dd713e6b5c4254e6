/*
 * Turns tab-separated text into beans by reflection. Header names map to public properties that
 * have a setter. Each non-blank line becomes one bean, with cells converted by Read. Unknown
 * columns are skipped, and short rows leave the rest at defaults. A repeated key replaces the
 * earlier row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace ExcelParser
{
    /// <summary>
    /// Reads a tab-separated table: the first line names the Bean's properties, every other line is
    /// one row whose first column is its key.
    /// </summary>
    public static class ReadTable
    {
        public static int ReadInt(string cell)
        {
            // A blank cell reads as 0; any other non-integer text throws.
            return string.IsNullOrEmpty(cell) ? 0 : int.Parse(cell, CultureInfo.InvariantCulture);
        }

        public static string ReadString(string cell)
        {
            return cell ?? string.Empty;
        }

        public static object Read(string cell, Type type)
        {
            if (type == typeof(string))
                return ReadString(cell);
            if (type.IsArray)
            {
                Type elem = type.GetElementType();
                // Array cells are comma-separated, and each element is trimmed and read with the
                // element type: "1, 2,3" for int[] gives {1,2,3}, and an empty cell gives an empty
                // array.
                string[] parts = string.IsNullOrEmpty(cell) ? new string[0] : cell.Split(',');
                Array array = Array.CreateInstance(elem, parts.Length);
                for (int i = 0; i < parts.Length; i++)
                    array.SetValue(Read(parts[i].Trim(), elem), i);
                return array;
            }
            // An empty cell of a value type becomes its default, such as 0 or false.
            if (string.IsNullOrEmpty(cell))
                return Activator.CreateInstance(type);
            if (type == typeof(bool))
                return cell == "1" || cell.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (type.IsEnum)
                return Enum.Parse(type, cell);
            return Convert.ChangeType(cell, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fills rows with one bean per line, keyed by the first column typed like its property.
        /// Returns the key type (null when the table has no header).
        /// </summary>
        public static Type ReadRows(string text, Type beanType, Dictionary<object, IDataBean> rows)
        {
            string[] lines = text.Split('\n');
            if (lines[0].Trim().Length == 0)
                return null;
            // Strips the byte-order mark and the Windows carriage return so that the first and
            // last names match the property names.
            string[] names = lines[0].TrimEnd('\r').TrimStart('\uFEFF').Split('\t');
            PropertyInfo[] props = new PropertyInfo[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                PropertyInfo p = beanType.GetProperty(names[i].Trim(), BindingFlags.Public | BindingFlags.Instance);
                if (p != null && p.GetSetMethod(true) != null)
                    props[i] = p;
            }
            // If the first column names no property, keys are kept as strings.
            Type keyType = props[0] != null ? props[0].PropertyType : typeof(string);
            for (int l = 1; l < lines.Length; l++)
            {
                string line = lines[l].TrimEnd('\r');
                if (line.Trim().Length == 0)
                    continue;
                string[] cells = line.Split('\t');
                IDataBean bean = (IDataBean)Activator.CreateInstance(beanType, true);
                for (int i = 0; i < props.Length && i < cells.Length; i++)
                {
                    if (props[i] != null)
                        props[i].SetValue(bean, Read(cells[i], props[i].PropertyType));
                }
                // The raw first cell is read with keyType, so "5" becomes int 5, the form that
                // DataMgrBase converts lookup ids into.
                rows[Read(cells[0], keyType)] = bean;
            }
            return keyType;
        }
    }
}
