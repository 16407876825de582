// Stands in for the DataEye analytics SDK: each call this project makes writes one log line with its arguments.
using System;
using System.Globalization;
using System.IO;

public enum DCTaskType { DC_Daily }

public class DCAgent
{
    private static readonly DCAgent instance = new DCAgent();
    public static DCAgent getInstance() { return instance; }
    public void initWithAppIdAndChannelId(string appId, string channelId) { DCLog.Write("DCAgent.initWithAppIdAndChannelId", appId, channelId); }
}

public static class DCAccount
{
    public static void login(string accountId) { DCLog.Write("DCAccount.login", accountId); }
}

public static class DCCoin
{
    public static void setCoinNum(long coinNum, string coinType) { DCLog.Write("DCCoin.setCoinNum", coinNum, coinType); }
    public static void gain(string reason, string coinType, long gain, long left) { DCLog.Write("DCCoin.gain", reason, coinType, gain, left); }
    public static void lost(string reason, string coinType, long lost, long left) { DCLog.Write("DCCoin.lost", reason, coinType, lost, left); }
}

public static class DCConfigParams
{
    // Online parameters: `key=value` lines of stubs/DataEye/params.txt in the output folder, else the caller's default.
    public static string getParameterString(string key, string defaultValue)
    {
        DCLog.Write("DCConfigParams.getParameterString", key, defaultValue);
        string path = Path.Combine(AppContext.BaseDirectory, "stubs", "DataEye", "params.txt");
        if (!File.Exists(path)) return defaultValue;
        foreach (string line in File.ReadAllLines(path))
        {
            int eq = line.IndexOf('=');
            if (eq > 0 && line.Substring(0, eq).Trim() == key)
                return line.Substring(eq + 1).Trim();
        }
        return defaultValue;
    }
}

public static class DCEvent
{
    public static void onEvent(string eventId) { DCLog.Write("DCEvent.onEvent", eventId); }
    public static void onEvent(string eventId, string label) { DCLog.Write("DCEvent.onEvent", eventId, label); }
}

public static class DCItem
{
    public static void buy(string itemId, string itemType, int itemCount, int virtualCurrency, string currencyType, string consumePoint)
    { DCLog.Write("DCItem.buy", itemId, itemType, itemCount, virtualCurrency, currencyType, consumePoint); }
    public static void get(string itemId, string itemType, int itemCount, string reason) { DCLog.Write("DCItem.get", itemId, itemType, itemCount, reason); }
    public static void consume(string itemId, string itemType, int itemCount, string reason) { DCLog.Write("DCItem.consume", itemId, itemType, itemCount, reason); }
}

public static class DCLevels
{
    public static void begin(string levelId) { DCLog.Write("DCLevels.begin", levelId); }
    public static void complete(string levelId) { DCLog.Write("DCLevels.complete", levelId); }
    public static void fail(string levelId, string reason) { DCLog.Write("DCLevels.fail", levelId, reason); }
}

public static class DCTask
{
    public static void begin(string taskId, DCTaskType type) { DCLog.Write("DCTask.begin", taskId, type); }
    public static void complete(string taskId) { DCLog.Write("DCTask.complete", taskId); }
    public static void fail(string taskId, string reason) { DCLog.Write("DCTask.fail", taskId, reason); }
}

public static class DCVirtualCurrency
{
    public static void paymentSuccess(string orderId, string iapId, double currencyAmount, string currencyType, string paymentType)
    { DCLog.Write("DCVirtualCurrency.paymentSuccess", orderId, iapId, currencyAmount, currencyType, paymentType); }
}

internal static class DCLog
{
    internal static void Write(string call, params object[] args)
    {
        string line = call;
        foreach (object a in args) line += " " + Convert.ToString(a, CultureInfo.InvariantCulture);
        // Only logs; unlike the DataEye SDK, nothing is sent to its service.
        UnityEngine.Debug.Log(line);
    }
}
