using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads a config table, Resources/config/&lt;table&gt;.txt: tab-separated, a header row of field names,
/// one row per record. Columns fill the public fields of T: int, float, string, bool (1 or true),
/// enums by name or number, and arrays or lists of these written a|b|c. Blank lines and lines
/// starting with # are skipped; a row that does not parse is logged and left out.
/// </summary>
public static class ConfigReader
{
    public static List<T> Load<T>(string table) where T : new()
    {
        List<T> list = new List<T>();
        TextAsset asset = Resources.Load<TextAsset>("config/" + table);
        if (asset == null)
        {
            Logger.Error("Config table {0} not found", table);
            return list;
        }

        string[] lines = asset.text.Split('\n');
        FieldInfo[] fields = null;
        for (int i = 0; i < lines.Length; ++i)
        {
            string line = lines[i].TrimEnd('\r');
            if (line.Trim().Length == 0 || line.StartsWith("#"))
                continue;

            string[] cells = line.Split('\t');
            if (fields == null)
            {
                fields = new FieldInfo[cells.Length];
                for (int c = 0; c < cells.Length; ++c)
                {
                    fields[c] = typeof(T).GetField(cells[c].Trim(), BindingFlags.Public | BindingFlags.Instance);
                    if (fields[c] == null)
                        Logger.Error("Config table {0} has no field '{1}'", table, cells[c]);
                }
                continue;
            }

            try
            {
                T data = new T();
                for (int c = 0; c < fields.Length && c < cells.Length; ++c)
                {
                    if (fields[c] != null)
                        fields[c].SetValue(data, Parse(cells[c].Trim(), fields[c].FieldType));
                }
                list.Add(data);
            }
            catch (Exception e)
            {
                Logger.Error("Config table {0} line {1}: {2}", table, i + 1, e.Message);
            }
        }
        return list;
    }

    public static Dictionary<int, T> ToDict<T>(List<T> list, Func<T, int> key)
    {
        Dictionary<int, T> dict = new Dictionary<int, T>();
        for (int i = 0; i < list.Count; ++i)
            dict[key(list[i])] = list[i];
        return dict;
    }

    /// <summary>
    /// Items from a list of pairs id|num|id|num.
    /// </summary>
    public static List<ItemData> ToItems(int[] pairs)
    {
        List<ItemData> items = new List<ItemData>();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            items.Add(new ItemData(pairs[i], pairs[i + 1]));
        return items;
    }

    static object Parse(string s, Type t)
    {
        if (t == typeof(string))
            return s;

        if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
        {
            Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            string[] parts = s.Length == 0 ? new string[0] : s.Split('|');
            IList items = t.IsArray ? (IList)Array.CreateInstance(e, parts.Length) : (IList)Activator.CreateInstance(t);
            for (int i = 0; i < parts.Length; ++i)
            {
                object v = Parse(parts[i].Trim(), e);
                if (t.IsArray)
                    items[i] = v;
                else
                    items.Add(v);
            }
            return items;
        }

        if (s.Length == 0)
            return Activator.CreateInstance(t);
        if (t.IsEnum)
            return Enum.Parse(t, s, true);
        if (t == typeof(bool))
            return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
        return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
    }
}
