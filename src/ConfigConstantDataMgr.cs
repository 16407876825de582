using System.Collections.Generic;

public class ConfigConstantDataMgr
{
    private static Dictionary<string, ConfigConstantData> m_datas;

    public static ConfigConstantData Get(string key)
    {
        if (m_datas == null)
        {
            m_datas = new Dictionary<string, ConfigConstantData>();
            foreach (ConfigConstantData d in ConfigReader.Load<ConfigConstantData>("Constant"))
                m_datas[d.key] = d;
        }

        ConfigConstantData data;
        if (!m_datas.TryGetValue(key, out data))
            Logger.Error("Constant '{0}' is not configured", key);
        return data;
    }

    /// <summary>
    /// 0 when the constant is missing or not a number.
    /// </summary>
    public static int GetInt(string key)
    {
        ConfigConstantData data = Get(key);
        int value = 0;
        if (data != null && !int.TryParse(data.value, out value))
            Logger.Error("Constant '{0}' is not an int: {1}", key, data.value);
        return value;
    }

    /// <summary>
    /// The ints of a list a|b|c; empty when the constant is missing.
    /// </summary>
    public static List<int> GetInts(string key)
    {
        List<int> list = new List<int>();
        ConfigConstantData data = Get(key);
        if (data == null || data.value.Length == 0)
            return list;

        foreach (string s in data.value.Split('|'))
        {
            int value;
            if (int.TryParse(s, out value))
                list.Add(value);
            else
                Logger.Error("Constant '{0}' holds a non-int '{1}'", key, s);
        }
        return list;
    }

    /// <summary>
    /// Bundle offers are made only between purchase_bind_begin and purchase_bind_end (seconds since
    /// 1970, both ends included).
    /// </summary>
    public static bool IsInPurchaseBindTime(int seconds)
    {
        return seconds >= GetInt("purchase_bind_begin") && seconds <= GetInt("purchase_bind_end");
    }
}
