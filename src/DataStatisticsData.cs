using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// One guide (funnel) point sent to the statistics server. sign is the lower-case hex MD5 of
/// the other fields as key=value joined by '&amp;' in key order, followed by the app secret.
/// </summary>
public class PointData
{
    public string app;
    public string app_ver;
    public string channel;
    public string did;
    public string e;
    public string label;
    public string model;
    public string os_ver;
    public long ts;
    public string uuid;
    public string sign;

    public string GetSign(string secret)
    {
        return StatisticsSign.Make(new SortedDictionary<string, string>(StringComparer.Ordinal)
        {
            { "app", app }, { "app_ver", app_ver }, { "channel", channel }, { "did", did }, { "e", e },
            { "label", label }, { "model", model }, { "os_ver", os_ver }, { "ts", ts.ToString() }, { "uuid", uuid },
        }, secret);
    }
}

/// <summary>
/// A UV or PV point of an interface, signed like PointData.
/// </summary>
public class RepeatPointData
{
    public string app;
    public string channel;
    public string e;
    public string label;
    public string point;
    public long ts;
    public string uuid;
    public string uid;
    public string sign;

    public string GetSign(string secret)
    {
        return StatisticsSign.Make(new SortedDictionary<string, string>(StringComparer.Ordinal)
        {
            { "app", app }, { "channel", channel }, { "e", e }, { "label", label }, { "point", point },
            { "ts", ts.ToString() }, { "uid", uid }, { "uuid", uuid },
        }, secret);
    }
}

/// <summary>
/// Whether a UV point has been acknowledged, with its point name and time.
/// </summary>
public class RepeatPointDataStatus
{
    public string point;
    public long ts;
    public bool isSended;

    public RepeatPointDataStatus()
    {
    }

    public RepeatPointDataStatus(RepeatPointData data, bool isSended)
    {
        point = data.point;
        ts = data.ts;
        this.isSended = isSended;
    }
}

/// <summary>
/// Answer of the statistics server: code 200 is success; result lists the records it refused,
/// each with its own code (a code from 1592459999 on is the server's Unix time).
/// </summary>
public class PostResult
{
    public class Item
    {
        public string uuid;
        public long code;
    }

    public int code;
    public List<Item> result;
}

static class StatisticsSign
{
    public static string Make(SortedDictionary<string, string> fields, string secret)
    {
        var sb = new StringBuilder();
        foreach (var kv in fields)
        {
            if (sb.Length > 0) sb.Append('&');
            sb.Append(kv.Key).Append('=').Append(kv.Value);
        }
        sb.Append(secret);
        using (var md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
            var hex = new StringBuilder();
            foreach (byte b in hash) hex.Append(b.ToString("x2"));
            return hex.ToString();
        }
    }
}
