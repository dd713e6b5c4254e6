/*
 * Queues analytics events, keeps them in PlayerPrefs across restarts and uploads them in batches
 * to a log endpoint. Guide events are recorded once per device in pointDataList, while UV and PV
 * records share repeatPointDataList and a uuid-keyed status dictionary that marks which were sent.
 * Awake restores pending records and fetches a server timestamp; every record time is that server
 * time plus the Environment.TickCount elapsed since it arrived, and records created before it
 * arrives are rebased afterwards. SetLogurl starts a repeating timer whose ticks run SendData and
 * SendUvData, which move up to sendCount pending records into a batch, post it GZip-compressed,
 * and on success drop the batch from pending and persist.
 */
using Common;
using Core;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using proxy;
/// <summary>
/// Nearly all state is static, so the static SetPointData entry points can queue and persist
/// records without an instance, while the timer and send coroutines run on the singleton instance.
/// </summary>
public class DataStatisticsManager : TSingletonM<DataStatisticsManager>
{
    #region 常量
    // 密钥
    private const string app_secret = "YOUR_APP_SECRET";
    #endregion

    #region 数据
    /// <summary>
    /// Server Unix time in seconds, captured together with clientTick; 0 means no server time yet,
    /// and GetTs(uuid) then stores raw tick counts instead of seconds.
    /// </summary>
    private static long serverTs = 0;
    /// <summary>
    /// Environment.TickCount in milliseconds taken when serverTs was set; subtracting it from the
    /// current tick count gives the milliseconds elapsed since then.
    /// </summary>
    private static long clientTick = 0;
    private static string appVersion = string.Empty;
    /// <summary>
    /// Pending guide records, mirrored to PlayerPrefs under dataKey.
    /// </summary>
    static List<PointData> pointDataList = new List<PointData>();
    /// <summary>
    /// The guide batch of the current upload; it holds the same objects as pointDataList, so they
    /// can be removed from it by identity.
    /// </summary>
    static List<PointData> sendDataList = new List<PointData>();
    /// <summary>
    /// Pending UV and PV records, mirrored to PlayerPrefs under uvDataKey together with the status
    /// dictionary.
    /// </summary>
    static List<RepeatPointData> repeatPointDataList = new List<RepeatPointData>();
    /// <summary>
    /// Status per record uuid, persisted under uvDataStatus; SetUvPointData reads its ts and
    /// isSended to allow one sent UV record per point per day.
    /// </summary>
    static Dictionary<string,RepeatPointDataStatus> repeatPointDataSendedDic = new Dictionary<string, RepeatPointDataStatus>();
    /// <summary>
    /// The UV/PV batch of the current upload, filled from the front of repeatPointDataList.
    /// </summary>
    static List<RepeatPointData> repeatSendDataList = new List<RepeatPointData>();
    /// <summary>
    /// Every guide event name accepted by SetGuidePointData in this run, in order of arrival.
    /// </summary>
    public static List<string> totalEventList = new List<string>();
    /// <summary>
    /// Uuids of records created while serverTs was 0, whose ts still holds a raw millisecond tick
    /// count and must be converted once server time is known.
    /// </summary>
    static List<string> needRestTsUuidList = new List<string>();
    #endregion

    #region 请求参数
    private string logurl = string.Empty;
    private int timerInteral = 10000;
    /// <summary>
    /// Upper bound on records per batch, applied separately to the guide and UV uploads.
    /// </summary>
    private int sendCount = 10; //最大发送数
    #endregion


    #region 统计数据
    private static int sendTotalTimes = 0;
    private static int uvpdSendTimes = 0;
    /// <summary>
    /// True only while SetLogurl was last given a non-empty URL.
    /// </summary>
    private bool needCollect;
    /// <summary>
    /// Zero until the send timer exists; SetLogurl uses it to add the timer only once.
    /// </summary>
    private uint timerId;
    #endregion

    #region 请求tsCount
    /// <summary>
    /// Extra attempts GetTsRequest makes after a failed request; with 2 there are at most three
    /// requests before the device clock is used.
    /// </summary>
    private int retryTsCount = 2;
    #endregion
    #region 核心
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // Loading runs before the timestamp request starts, so the rebase and same-day filter that
        // follow a successful response act on the restored records.
        LoadLocalData();
        StartCoroutine(GetTsRequest());
    }
    private void LoadLocalData()
    {
        LoadGuideData();
        LoadUvData();
    }
    /// <summary>
    /// Restores the UV/PV list and status dictionary, then drops every record whose status says it
    /// was already sent. Example: records A and B with A marked sent leave only B pending, and A's
    /// status entry is removed.
    /// </summary>
    private void LoadUvData()
    {
        if (PlayerPrefs.HasKey(uvDataKey))
        {
            string val = PlayerPrefs.GetString(uvDataKey);
            List<RepeatPointData> list = JsonConvert.DeserializeObject<List<RepeatPointData>>(val);
            repeatPointDataList = list;
            
            // The status string is read without a HasKey check; every writer saves both keys
            // together, so the second key exists whenever the first does.
            string status = PlayerPrefs.GetString(uvDataStatus);
            Dictionary<string, RepeatPointDataStatus> statusDic = JsonConvert.DeserializeObject<Dictionary<string, RepeatPointDataStatus>>(status);
            repeatPointDataSendedDic = statusDic;

            // Sent records are collected first and removed in a second loop, because removing from
            // a List while foreach enumerates it throws.
            List<RepeatPointData> statusListSended = new List<RepeatPointData>();
            foreach (RepeatPointData d in repeatPointDataList)
            {
                RepeatPointDataStatus s = statusDic[d.uuid];
                if (s.isSended)
                {
                    statusListSended.Add(d);
                }
            }
            for (int i = 0; i < statusListSended.Count; i++)
            {
                RepeatPointData d = statusListSended[i];
                if (repeatPointDataList.Contains(d))
                {
                    repeatPointDataList.Remove(d);
                }
                // statusDic is the same object as repeatPointDataSendedDic, so this removal also
                // affects the live status dictionary.
                if (statusDic.ContainsKey(d.uuid))
                {
                    statusDic.Remove(d.uuid);
                }
            }

            Debug.LogWarning("未发送的uv数据: " + repeatPointDataList.Count + " : " + JsonConvert.SerializeObject(repeatPointDataList, Formatting.Indented));
        }
        else
        {
            Debug.LogWarning("本地缓存无uv打点数据:" + uvDataKey);
        }

    }
    /// <summary>
    /// Restores the guide list and drops each record whose "tn_" flag was set to 1 by
    /// RemoveSendedData, leaving only unsent records in memory.
    /// </summary>
    private void LoadGuideData()
    {
        if (PlayerPrefs.HasKey(dataKey))
        {
            string val = PlayerPrefs.GetString(dataKey);
            Debug.LogWarning(dataKey + ":" + val);
            List<PointData> list = JsonConvert.DeserializeObject<List<PointData>>(val);
            pointDataList = list;

            
            int count = pointDataList.Count;
            List<PointData> statusListSended =new List<PointData> ();
            for (int i= 0; i < count;i++)
            {
                var d = pointDataList[i];
                string key = GetPrefsKeyName(d.e);
                // GetInt yields 0 for a missing key, so a record without a flag stays pending, the
                // same as a flag of 0.
                int val3 = PlayerPrefs.GetInt(key);
                if (val3 == 1)
                {
                    statusListSended.Add(d);
                }

            }
            for (int i = 0;i < statusListSended.Count;i++)
            {
                var d = statusListSended[i];
                if(pointDataList.Contains(d))
                {
                    pointDataList.Remove(d);
                }
            }


            Debug.LogWarning("未发送的新手数据: " + pointDataList.Count+ " : "+JsonConvert.SerializeObject(pointDataList, Formatting.Indented));
        }
        else
        {
            Debug.LogWarning("本地缓存无新手打点数据:" + dataKey);
        }

    }
    /// <summary>
    /// Only logs the persistent data path; no state is set here.
    /// </summary>
    public void Init()
    {
        Debug.LogWarning("application path:" + AppConst.persistentDataPath);
    }
    /// <summary>
    /// An empty URL turns collection off but leaves an existing timer running; a non-empty one
    /// builds the endpoint by appending "/" and the enum name, e.g. "base" becomes
    /// "base/ActivatedEvent".
    /// </summary>
    public void SetLogurl(string webResUrl)
    {
        if (string.IsNullOrEmpty(webResUrl))
        {
            needCollect = false;
        }
        else
        {
            needCollect = true;
            logurl = webResUrl + "/" + UrlEvent.ActivatedEvent.ToString();
        }

        if (needCollect)
        {
            // Later calls can still change logurl, which each send reads when it starts, but they
            // never add a second timer.
            if (timerId != 0) return;
            // Each tick starts both upload coroutines; they run side by side and share logurl but
            // use separate batch lists.
            timerId = TimerHeap.AddTimer(0,timerInteral, () =>
            {
                StartCoroutine(SendData());
                StartCoroutine(SendUvData());
            });
        }
    }
    /// <summary>
    /// Builds the PlayerPrefs flag key for a guide event, e.g. "step1" becomes "tn_step1"; flag 0
    /// means queued and 1 means sent.
    /// </summary>
    private static string GetPrefsKeyName(string str)
    {
        string keyHeader="tn_";
        return keyHeader+str;
    }
    /// <summary>
    /// Routes an event by kind; itype only applies to UV and PV and is ignored for guide events.
    /// </summary>
    public static void SetPointData(string str,PointDataType ptype= PointDataType.Guide, InterfaceType itype = InterfaceType.PayInterface)
    {
        switch (ptype)
        {
            case PointDataType.Guide:
                SetGuidePointData(str);
                break;

            case PointDataType.UV:
                SetUvPointData(str, itype);
                break;

            case PointDataType.PV:
                SetPvPointData(str, itype);
                break;

        }
    }
    #region 设置新手数据
    /// <summary>
    /// Accepts each guide event at most once per device: the flag key written below blocks any
    /// later call with the same name, even after the record has been sent and removed.
    /// </summary>
    public static void SetGuidePointData(string str)
    {
        // An existing PlayerPrefs key with the bare event name also suppresses the event.
        if (PlayerPrefs.HasKey(str))
        {
            return;
        }
        string key = GetPrefsKeyName(str);
        if (PlayerPrefs.HasKey(key))
        {
            return;
        }


        Debug.LogWarning("tn_guideState:" + str);
        PlayerPrefs.SetInt(key, 0);
        // A record with the same event name already pending is kept rather than duplicated.
        PointData v = pointDataList.Find((x) => { return x.e == str; });
        if (v == null)
        {
            var p = GetPointData(str);
            pointDataList.Add(p);
        }
        totalEventList.Add(str);

        // The whole pending list is rewritten, so after this call PlayerPrefs matches the
        // in-memory list.
        string pldata = ((pointDataList != null) ? JsonConvert.SerializeObject(pointDataList, Formatting.Indented) : "").ToString();
        PlayerPrefs.SetString(dataKey, pldata);
        PlayerPrefs.Save();

        SaveSendDataFileDesktop("tn_localData", (pointDataList != null) ? JsonConvert.SerializeObject(pointDataList, Formatting.Indented) : "");
        SaveSendSucData("tn_totalEvent", (totalEventList != null) ? JsonConvert.SerializeObject(totalEventList, Formatting.Indented) : "", false);
    }

    #endregion
    #region 设置uv打点平台
    /// <summary>
    /// Allows at most one UV record per point per local day, checking both sent statuses and
    /// pending records. Example: point "shop" sent today returns at once; "shop" pending only from
    /// yesterday gets a new record while the old one stays until ClearTimeOutRepeatPointData
    /// filters it.
    /// </summary>
    public static void SetUvPointData(string str, InterfaceType itype)
    {
        foreach (var item in repeatPointDataSendedDic.Values)
        {
            if (item.point == str)
            {
                long ts = item.ts;
                bool isSameDay = IsSameDay(ts, GetTs());
                bool isSended = item.isSended;
                if (isSameDay && isSended)
                {
                    return;
                }
            }
        }
        List<RepeatPointData> point = repeatPointDataList.FindAll((x) => { return x.point == str; });
        if (point.Count > 0)
        {
            RepeatPointData p = null;
            // Any pending record from today ends the call; p is rebuilt on each pass, so only one
            // new record is added however many older ones exist.
            for (int i = 0; i < point.Count; i++)
            {
                RepeatPointData item = point[i];
                long nowTs = GetTs();
                bool isSameDay = IsSameDay(item.ts, nowTs);
                if (isSameDay)
                {
                    return;
                }
                else
                {
                    //添加
                    p = GetUVPointData(str, itype);
                }
            }
            if (p != null)
            {
                repeatPointDataList.Add(p);
                if (!repeatPointDataSendedDic.ContainsKey(p.uuid))
                {
                    RepeatPointDataStatus t = new RepeatPointDataStatus(p, false);
                    repeatPointDataSendedDic.Add(p.uuid, t);
                }
            }
        }
        else
        {
            var p = GetUVPointData(str, itype);
            repeatPointDataList.Add(p);
            if (!repeatPointDataSendedDic.ContainsKey(p.uuid))
            {
                RepeatPointDataStatus t = new RepeatPointDataStatus(p, false);
                repeatPointDataSendedDic.Add(p.uuid, t);
            }
        }


        // List and status are written as a pair, which is what LoadUvData expects on the next
        // start.
        string localdata = ((repeatPointDataList != null) ? JsonConvert.SerializeObject(repeatPointDataList, Formatting.Indented) : "").ToString();
        string localdataStatus= ((repeatPointDataSendedDic != null) ? JsonConvert.SerializeObject(repeatPointDataSendedDic, Formatting.Indented) : "").ToString();
        PlayerPrefs.SetString(uvDataKey, localdata);
        PlayerPrefs.SetString(uvDataStatus, localdataStatus);
        PlayerPrefs.Save();
        SaveSendDataFileDesktop("tn_localUvData", (repeatPointDataList != null) ? JsonConvert.SerializeObject(repeatPointDataList, Formatting.Indented) : "");
        SaveSendDataFileDesktop("tn_localUvDataStatus", localdataStatus);
    }
    #endregion
    #region 设置pv打点平台
    /// <summary>
    /// PV records are not deduplicated: each call adds one, and Add relies on the fresh uuid from
    /// GetUuid to avoid a duplicate key. They share the UV list, so SendUvData uploads them.
    /// </summary>
    public static void SetPvPointData(string str, InterfaceType itype)
    {
        var p = GetPvPointData(str, itype);
        repeatPointDataList.Add(p);
        RepeatPointDataStatus t = new RepeatPointDataStatus(p, false);
        repeatPointDataSendedDic.Add(p.uuid, t);

        string localdata = ((repeatPointDataList != null) ? JsonConvert.SerializeObject(repeatPointDataList, Formatting.Indented) : "").ToString();
        string localdataStatus = ((repeatPointDataSendedDic != null) ? JsonConvert.SerializeObject(repeatPointDataSendedDic, Formatting.Indented) : "").ToString();
        PlayerPrefs.SetString(uvDataKey, localdata);
        PlayerPrefs.SetString(uvDataStatus, localdataStatus);
        PlayerPrefs.Save();

        SaveSendDataFileDesktop("tn_localUvData", (repeatPointDataList != null) ? JsonConvert.SerializeObject(repeatPointDataList, Formatting.Indented) : "");
        SaveSendDataFileDesktop("tn_localUvDataStatus", localdataStatus);
    }

    #endregion
    #region 测试存储本地
    /// <summary>
    /// Debug-only dump that overwrites two files, a GZip copy with ".log" and plain text with
    /// ".txt"; the name is appended directly to AppConst.persistentDataPath with no separator
    /// added.
    /// </summary>
    private static void SaveSendDataFileDesktop(string fileName, string value)
    {
        if (!AppConst.DebugMode)
        {
            return;
        }
        if (!System.IO.Directory.Exists(AppConst.persistentDataPath))
        {
            System.IO.Directory.CreateDirectory(AppConst.persistentDataPath);
        }
        string filename = AppConst.persistentDataPath + fileName + ".log";
        string filenametxt = AppConst.persistentDataPath + fileName + ".txt";
        byte[] val1 = Utils.GZip(value);
        System.IO.File.WriteAllBytes(filename, val1);

        System.IO.File.WriteAllText(filenametxt, value);
    }
    /// <summary>
    /// Debug-only log that appends one line per call by default; passing false overwrites the file.
    /// </summary>
    private static void SaveSendSucData(string fileName, string value, bool isAppend = true)
    {
        if (!AppConst.DebugMode)
        {
            return;
        }
        if (!System.IO.Directory.Exists(AppConst.persistentDataPath))
        {
            System.IO.Directory.CreateDirectory(AppConst.persistentDataPath);
        }
        string filenametxt = AppConst.persistentDataPath + fileName + ".txt";
        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(filenametxt, isAppend))
        {
            sw.WriteLine(value);
        }
    }
    #endregion
    #region 数据缓存
    //新手数据
    private void RemoveSendedData()
    {
        // Marks the current guide batch as delivered: the "tn_" flag becomes 1 only if it exists,
        // and the record leaves the pending list. The stored list under dataKey is not rewritten
        // here; LoadGuideData uses the flags to drop these records on the next start.
        for (int i = 0; i < sendDataList.Count; i++)
        {
            var p = sendDataList[i];
            string str = p.e;
            string key = GetPrefsKeyName(str);
            if (PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetInt(key, 1);
            }

            if (pointDataList.Contains(p))
            {
                pointDataList.Remove(p);
            }
        }
        PlayerPrefs.Save();
    }
    //uv数据
    private void RemoveSendedUvData()
    {
        // Removes the batch from pending, sets isSended on each status entry and persists both, so
        // the sent status survives for the same-day check.
        for (int i = 0; i < repeatSendDataList.Count; i++)
        {
            var p = repeatSendDataList[i];

            if (repeatPointDataList.Contains(p))
            {
                repeatPointDataList.Remove(p);
            }
            if (repeatPointDataSendedDic.ContainsKey(p.uuid))
            {
                RepeatPointDataStatus t = repeatPointDataSendedDic[p.uuid];
                t.isSended = true;
            }
        }
        string localdata = ((repeatPointDataList != null) ? JsonConvert.SerializeObject(repeatPointDataList, Formatting.Indented) : "").ToString();
        string localdataStatus = ((repeatPointDataSendedDic != null) ? JsonConvert.SerializeObject(repeatPointDataSendedDic, Formatting.Indented) : "").ToString();
        PlayerPrefs.SetString(uvDataKey, localdata);
        PlayerPrefs.SetString(uvDataStatus, localdataStatus);
        PlayerPrefs.Save();
    }
    #endregion

    #region 获取数据


    /// <summary>
    /// Builds a guide record with fixed app and label values; the uuid is set before GetTs so this
    /// uuid is the one queued for rebasing, and the sign is computed last after all other fields
    /// are set.
    /// </summary>
    public static PointData GetPointData(string eventStr)
    {
        PointData p = new PointData();
        p.app = "101";
        p.app_ver = GetAppVersion();
        p.channel = AppConst.GetCurChannel();
        p.did = Utils.GetDeviceUniqueIdentifier();
        p.e = eventStr;
        p.label = "activate";
        p.model = Utils.GetDeviceMode();
        p.os_ver = Utils.GetOS();
        p.uuid = GetUuid();
        p.ts = GetTs(p.uuid);
        p.sign = p.GetSign(app_secret);
        return p;
    }
    public static RepeatPointData GetUVPointData(string eventStr, InterfaceType itype)
    {
        RepeatPointData p = new RepeatPointData();
        p.app = "101";
        p.channel = AppConst.GetCurChannel();
        p.e = GetInterfaceTypeStr(itype);
        p.label = "sea_world_point";
        p.point = eventStr;
        // The uuid is assigned before GetTs runs, so the uuid queued for a later rebase is this
        // record's uuid. Keep this order in mind when changing either line.
        p.uuid = GetUuid();
        p.ts = GetTs(p.uuid);
        p.uid = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().PlayerID.ToString();
        p.sign = p.GetSign(app_secret);
        return p;
    }
    public static RepeatPointData GetPvPointData(string eventStr, InterfaceType itype)
    {
        RepeatPointData p = new RepeatPointData();
        p.app = "101";
        p.channel = AppConst.GetCurChannel();
        p.e = GetInterfaceTypeStr(itype);
        p.label = "sea_world_point";
        p.point = eventStr;
        // As in GetUVPointData, the uuid is set before the ts is taken.
        p.uuid = GetUuid();
        p.ts = GetTs(p.uuid);
        p.uid = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().PlayerID.ToString();
        p.sign = p.GetSign(app_secret);
        return p;
    }
    /// <summary>
    /// Maps the interface kind to the event name sent as e; an unlisted value yields an empty
    /// string.
    /// </summary>
    private static string GetInterfaceTypeStr(InterfaceType itype)
    {
        string str = string.Empty;

        switch (itype)
        {
            case InterfaceType.PayInterface:
                str = "pay_interface_point";
                break;
            case InterfaceType.ActiveInterFace:
                str = "activity_interface_point";
                break;
        }
        return str;
    }
    #endregion

    #region 发送打点数据
    /// <summary>
    /// Builds the guide batch from the front of the pending list: count is min(sendCount, pending),
    /// e.g. 23 pending with sendCount 10 sends the first 10. With nothing pending it returns an
    /// empty string and the caller stops without a request.
    /// </summary>
    private string GetPostDataJson()
    {
        int count = pointDataList.Count >= sendCount ? sendCount : pointDataList.Count;

        if (count == 0)
        {
            return string.Empty;
        }

        if (sendDataList.Count != 0)
        {
            sendDataList.Clear();
        }

        for (int i = 0; i < needRestTsUuidList.Count; i++)
        {
            PointData p = pointDataList.Find((x) => { return x.uuid == needRestTsUuidList[i]; });
            if (p == null)
            {
                continue;
            }
            // A ts stored while serverTs was still 0 holds the raw Environment.TickCount in
            // milliseconds, not seconds. Subtracting clientTick from it and dividing by 1000
            // gives the seconds between the server time fetch and the event (negative when the
            // event came first), which are added to the server time.
            // Example: a stored ts of 5000, a clientTick of 65000 and a serverTs of 1700000000
            // give 1700000000 - 60. The sign must be recomputed after this because ts is part of
            // the signed fields.
            p.ts = (p.ts - clientTick) / 1000 + serverTs;
            p.sign = p.GetSign(app_secret);
        }
        // Cleared after this pass, so each queued uuid is rebased at most once by this method.
        needRestTsUuidList.Clear();

        for (int i = 0; i < count; i++)
        {
            // A record stored with an empty version or under another channel is updated and
            // re-signed in place, so the change also stays on the pending record.
            if (string.IsNullOrEmpty(pointDataList[i].app_ver)|| pointDataList[i].channel != AppConst.GetCurChannel())
            {
                pointDataList[i].app_ver = GetAppVersion();
                pointDataList[i].channel = AppConst.GetCurChannel();
                pointDataList[i].sign = pointDataList[i].GetSign(app_secret);
            }
            sendDataList.Add(pointDataList[i]);
        }

        Debug.LogWarning("发送条数:" + sendDataList.Count + ":" + count);
        string data = ((sendDataList != null) ? JsonConvert.SerializeObject(sendDataList, Formatting.Indented) : "").ToString();
        return data;
    }
    /// <summary>
    /// Builds the UV/PV batch the same way as the guide batch; it does no rebasing or re-signing,
    /// since RebaseRepeatPointTs handles the queued timestamps of these records.
    /// </summary>
    private string GetUvPostDataJson()
    {
        int count = repeatPointDataList.Count >= sendCount ? sendCount : repeatPointDataList.Count;

        if (count == 0)
        {
            return string.Empty;
        }

        if (repeatSendDataList.Count != 0)
        {
            repeatSendDataList.Clear();
        }

        for (int i = 0; i < count; i++)
        {
            repeatSendDataList.Add(repeatPointDataList[i]);
        }

        Debug.LogWarning("发送uv条数:" + repeatSendDataList.Count + ":" + count);
        string data = ((repeatSendDataList != null) ? JsonConvert.SerializeObject(repeatSendDataList, Formatting.Indented) : "").ToString();
        return data;
    }
    /// <summary>
    /// Keeps only pending records and status entries whose ts falls on the current local day; the
    /// result is written to PlayerPrefs by the next save, not here.
    /// </summary>
    private void ClearTimeOutRepeatPointData()
    {
        int o = repeatPointDataList.Count;
        var ts = GetTs();
        repeatPointDataList = repeatPointDataList.FindAll((x) => { return IsSameDay(x.ts, ts); });

        // Keys are gathered first and removed afterwards, because changing a Dictionary during
        // foreach throws.
        List<string> needrlist = new List<string>();
        foreach (var item in repeatPointDataSendedDic)
        {
            var f = repeatPointDataSendedDic[item.Key];

            var isSameDay = IsSameDay(f.ts, ts);
            if (!isSameDay)
            {
                needrlist.Add(item.Key);
            }


        }
        for (int i = 0; i < needrlist.Count; i++)
        {
            var str = needrlist[i];
            if (repeatPointDataSendedDic.ContainsKey(str))
            {
                repeatPointDataSendedDic.Remove(str);
            }
        }
    }
    #endregion
    /// <summary>
    /// Fetches the server time from an endpoint chosen by server type, then sets serverTs and
    /// clientTick, rebases queued repeat records and drops records not from today. cb runs only on
    /// the success path.
    /// </summary>
    IEnumerator GetTsRequest(Action cb = null)
    {
        string uri = string.Empty;
        if (ServerConst.ServerType == ServerDefine.SERVER_LOCAL_TEST || 
            ServerConst.ServerType == ServerDefine.SERVER_OVERSEAS_TEST)
        {
            uri = "http://203.0.113.17/public/get_server_timestamp";
        }else if(ServerConst.ServerType == ServerDefine.SERVER_OVERSEAS_OFFICIAL)
        {
            uri = "http://version-overseas.example:9501/ClientVersion/get";
        }
        else
        {
            uri = "http://timestamp-cn.example:9527/public/get_server_timestamp";
        }
        Debug.LogWarning("timestamp uri:" + uri);
        // 使用 using 声明，确保请求完成后关闭网络连接。
        using (UnityEngine.Networking.UnityWebRequest webRequest = UnityEngine.Networking.UnityWebRequest.Get(uri))
        {
            // 请求并等待网页，直到其返回或者超时。
            yield return webRequest.SendWebRequest();

            string[] pages = uri.Split('/');
            int page = pages.Length - 1;

            if (webRequest.isNetworkError || webRequest.isHttpError)
            {
                Debug.LogWarning("GetTs Error: " + webRequest.error);

                // The retry starts a new coroutine; retryTsCount is an instance field, so all
                // attempts share one budget.
                if (retryTsCount > 0)
                {
                    retryTsCount--;
                    Debug.LogWarning("重试GetTs");
                    StartCoroutine(GetTsRequest());
                }
                else
                {
                    // After the last failed attempt the device UTC clock stands in for server
                    // time; the same-day cleanup and cb are skipped on this path.
                    serverTs = GetClientTs();
                    clientTick = Environment.TickCount;
                    RebaseRepeatPointTs();
                }
            }
            else
            {
                Debug.LogWarning("GetTs Suc" + webRequest.downloadHandler.text);
                // The body is parsed as a double so a fractional timestamp is accepted. It is then
                // cut down to whole seconds. A body that is not a number falls back to the device clock.
                double parsedTs;
                if (double.TryParse(webRequest.downloadHandler.text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsedTs))
                {
                    serverTs = (long)parsedTs;
                }
                else
                {
                    serverTs = GetClientTs();
                }
                // clientTick is sampled right after serverTs so elapsed time in GetTs is measured
                // from this moment.
                clientTick = Environment.TickCount;
                // Rebasing must come before the same-day filter: a raw tick count read as seconds
                // gives a date near 1970, so those records would otherwise be dropped.
                RebaseRepeatPointTs();
                ClearTimeOutRepeatPointData();
                cb?.Invoke();
            }
        }
    }
    #region 测试用
    /// <summary>
    /// Builds a guide batch and marks it delivered without any network request.
    /// </summary>
    public void TestSendData()
    {
        string data = GetPostDataJson();
        if (string.IsNullOrEmpty(data))
        {
            return;
        }
        RemoveSendedData();
    }

    #endregion
    /// <summary>
    /// Timer-driven guide upload: builds the batch, writes a debug copy, posts it GZip-compressed
    /// with a 3 second timeout and hands the parsed reply to OnHandleResponse.
    /// </summary>
    IEnumerator SendData()
    {
        ++sendTotalTimes;
        string postData = GetPostDataJson();
        SaveSendDataFileDesktop("tn_sendData", postData);
        Debug.LogWarning("sendTotalTimes:" + sendTotalTimes + "   sendData:" + postData);
        if (string.IsNullOrEmpty(postData))
        {
            yield break;
        }
        byte[] bodyRaw = Utils.GZip(postData);
        using (UnityWebRequest request = new UnityWebRequest(logurl, "POST"))
        {
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            request.downloadHandler = new DownloadHandlerBuffer();
            request.timeout = 3; //超时时间
            yield return request.SendWebRequest();
            // A reply without the text "code" counts as a failure before any JSON parsing;
            // clearing the batch leaves its records pending for the next tick.
            if (request.isHttpError || request.isNetworkError || !request.downloadHandler.text.Contains("code"))
            {
                Debug.LogError("打点地址请求报错：" + request.error);
                sendDataList.Clear();
                yield break;
            }
            string resStr = request.downloadHandler.text;
            PostResult pr = JsonConvert.DeserializeObject<PostResult>(resStr);
            Debug.LogWarning("打点返回:" + ((pr != null) ? JsonConvert.SerializeObject(pr, Formatting.Indented) : "").ToString());

            OnHandleResponse(pr, PointDataType.Guide);
        }
    }

    /// <summary>
    /// Timer-driven UV upload, built like SendData over the repeat list; PV records go through here
    /// too, and the reply is handled as UV.
    /// </summary>
    private IEnumerator SendUvData()
    {
        ++uvpdSendTimes;
        string postData = GetUvPostDataJson();
        SaveSendDataFileDesktop("tn_uvSendData", postData);
        Debug.LogWarning("sendTotalTimes:" + uvpdSendTimes + "   uvsendData:" + postData);
        if (string.IsNullOrEmpty(postData))
        {
            yield break;
        }
        byte[] bodyRaw = Utils.GZip(postData);
        using (UnityWebRequest request = new UnityWebRequest(logurl, "POST"))
        {
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            request.downloadHandler = new DownloadHandlerBuffer();
            request.timeout = 3; //超时时间
            yield return request.SendWebRequest();
            if (request.isHttpError || request.isNetworkError || !request.downloadHandler.text.Contains("code"))
            {
                Debug.LogError("uv打点地址请求报错：" + request.error);
                repeatSendDataList.Clear();
                yield break;
            }
            string resStr = request.downloadHandler.text;
            PostResult pr = JsonConvert.DeserializeObject<PostResult>(resStr);
            Debug.LogWarning("uv打点返回:" + ((pr != null) ? JsonConvert.SerializeObject(pr, Formatting.Indented) : "").ToString());

            OnHandleResponse(pr, PointDataType.UV);
        }
    }

    /// <summary>
    /// Posts a payload given by the caller instead of building a batch, and handles the reply on
    /// the guide path, which acts on sendDataList as it stands.
    /// </summary>
    private IEnumerator SendData(string postData)
    {
        ++sendTotalTimes;
        SaveSendDataFileDesktop("tn_sendData", postData);
        Debug.LogWarning(this.logurl + " --sendTotalTimes:" + sendTotalTimes + "   sendData:" + postData);
        if (string.IsNullOrEmpty(postData))
        {
            yield break;
        }
        byte[] bodyRaw = Utils.GZip(postData);
        using (UnityWebRequest request = new UnityWebRequest(this.logurl, "POST"))
        {
            request.uploadHandler = new UploadHandlerRaw(bodyRaw);
            request.SetRequestHeader("Content-Type", "application/json;charset=utf-8");
            request.downloadHandler = new DownloadHandlerBuffer();
            request.timeout = 3; //超时时间
            yield return request.SendWebRequest();
            if (request.isHttpError || request.isNetworkError || !request.downloadHandler.text.Contains("code"))
            {
                Debug.LogError("打点地址请求报错：" + request.error);
                sendDataList.Clear();
                yield break;
            }
            string resStr = request.downloadHandler.text;
            PostResult pr = JsonConvert.DeserializeObject<PostResult>(resStr);
            Debug.LogWarning("打点返回:" + ((pr != null) ? JsonConvert.SerializeObject(pr, Formatting.Indented) : "").ToString());

            OnHandleResponse(pr, PointDataType.Guide);
        }
    }

    private void OnHandleResponse(PostResult pr, PointDataType dtype)
    {
        // Only code 200 counts as success; every other code goes to the error handler.
        if (pr.code == 200)
        {
            OnResponseSuc(dtype);

        }
        else
        {
            OnResponseError(pr, dtype);
        }
        // The batch list of this response type is cleared after any response, so a failed batch is
        // rebuilt from the pending list on the next timer tick.
        if (dtype == PointDataType.Guide)
        {
            sendDataList.Clear();
        }
        else
        {
            repeatSendDataList.Clear();
        }
    }
    /// <summary>
    /// Logs the delivered batch to a debug file, then removes it from pending through the matching
    /// Remove method.
    /// </summary>
    private void OnResponseSuc(PointDataType type)
    {
        if (type == PointDataType.Guide)
        {
            SaveSendSucData("tn_sendGuideSuc", ((sendDataList != null) ? JsonConvert.SerializeObject(sendDataList, Formatting.Indented) : "").ToString(), true);
            RemoveSendedData();
        }else if(type == PointDataType.UV)
        {
            SaveSendSucData("tn_sendUVSuc", ((repeatSendDataList != null) ? JsonConvert.SerializeObject(repeatSendDataList, Formatting.Indented) : "").ToString(), true);
            RemoveSendedUvData();
        }
        else if (type == PointDataType.PV)
        {
            SaveSendSucData("tn_sendPVSuc", ((repeatSendDataList != null) ? JsonConvert.SerializeObject(repeatSendDataList, Formatting.Indented) : "").ToString(), true);
            RemoveSendedUvData();
        }

    }
    /// <summary>
    /// Only 10004 leads to per-record handling; the other listed codes do nothing. A code at or
    /// above the threshold in the default branch becomes the new server time, and clientTick is
    /// reset with it.
    /// </summary>
    private void OnResponseError(PostResult pr, PointDataType type)
    {
        int errorCode = pr.code;
        switch (errorCode)
        {
            case 10000:
                break;
            case 10001:
                break;
            case 10002:
                break;
            case 10003:
                break;
            case 10004:
                OnResponseDataError(pr, type);
                break;
            case 10005:
                break;
            case 10006:
                break;
            case 10007:
                break;
            default:
                if (errorCode >= 1592459999)
                {
                    Debug.LogWarning("数据过期:" + errorCode);
                    serverTs = errorCode;
                    clientTick = Environment.TickCount;
                }
                else
                {
                    Debug.LogWarning("未知错误码:" + errorCode);
                }
                break;
        }

    }
    /// <summary>
    /// Handles per-record errors in pr.result: an entry whose code is at or above the threshold
    /// becomes the new server time, and the matching pending record is stamped again and re-signed
    /// so the next upload carries the corrected time.
    /// </summary>
    private void OnResponseDataError(PostResult pr, PointDataType type)
    {
        if (type == PointDataType.Guide)
        {
            var errorPriList = pr.result;
            for (int i = 0; i < errorPriList.Count; i++)
            {
                if (errorPriList[i].code >= 1592459999)
                {
                    PointData p = pointDataList.Find((x) => { return x.uuid == errorPriList[i].uuid; });
                    serverTs = errorPriList[i].code;
                    clientTick = Environment.TickCount;
                    // With serverTs just set to code C and clientTick just taken, GetTs returns C
                    // plus the whole seconds elapsed, normally C itself.
                    p.ts = GetTs(p.uuid);
                    p.sign = p.GetSign(app_secret);
                }
            }

            // Records listed in result are taken out of the batch so RemoveSendedData leaves them
            // pending; every other record in the batch is treated as delivered.
            List<PointData> needRremoveList = new List<PointData>();
            // A copy is iterated because records are removed from sendDataList inside the loop.
            needRremoveList.AddRange(sendDataList);
            foreach (PointData p in needRremoveList)
            {
                for (int i = 0; i < errorPriList.Count; i++)
                {
                    if (p.uuid == errorPriList[i].uuid)
                    {
                        sendDataList.Remove(p);
                    }
                }
            }
            RemoveSendedData();
        }else if(type == PointDataType.UV)
        {
            var errorPriList = pr.result;
            for (int i = 0; i < errorPriList.Count; i++)
            {
                if (errorPriList[i].code >= 1592459999)
                {
                    RepeatPointData p = repeatPointDataList.Find((x) => { return x.uuid == errorPriList[i].uuid; });
                    serverTs = errorPriList[i].code;
                    clientTick = Environment.TickCount;
                    p.ts = GetTs(p.uuid);
                    p.sign = p.GetSign(app_secret);
                }
            }

            // As on the guide path, the rejected records are removed from repeatSendDataList, so
            // they stay queued in repeatPointDataList and are not marked as sent.
            List<RepeatPointData> needRremoveList = new List<RepeatPointData>();
            needRremoveList.AddRange(repeatSendDataList);
            foreach (RepeatPointData p in needRremoveList)
            {
                for (int i = 0; i < errorPriList.Count; i++)
                {
                    if (p.uuid == errorPriList[i].uuid)
                    {
                        repeatSendDataList.Remove(p);
                    }
                }
            }
            RemoveSendedUvData();
        }
    }
    /// <summary>
    /// Compares the local calendar dates of two second timestamps; e.g. 0 and 86400 are one day
    /// apart and return false.
    /// </summary>
    private static bool IsSameDay(long t1, long t2)
    {
        DateTime d1 = GetDateTime(t1);
        DateTime d2 = GetDateTime(t2);

        if (d1.Year == d2.Year && d1.Month == d2.Month && d1.Day == d2.Day)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Converts Unix seconds to local time: the epoch is shifted into the local zone and the
    /// seconds are added at 10,000,000 ticks each. In UTC+8 the epoch is 08:00 local, so 57600
    /// seconds gives midnight on 1970-01-02.
    /// </summary>
    private static DateTime GetDateTime(long timeStamp)
    {
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        long lTime = timeStamp * 10000000;
        TimeSpan toNow = new TimeSpan(lTime);
        DateTime d = dateTimeStart.Add(toNow);
        return d;
    }
    /// <summary>
    /// The version is fetched once and cached; an empty result is fetched again on the next call.
    /// </summary>
    private static string GetAppVersion()
    {
        if (string.IsNullOrEmpty(appVersion))
        {
            appVersion = AppConst.GetAppVersion(null);
        }

        return appVersion;
    }
    /// <summary>
    /// Whole seconds since the Unix epoch from the UTC clock, truncated by integer division.
    /// </summary>
    private static long GetClientTs()
    {
        long ts = DateTime.UtcNow.Ticks;

        DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, 0);

        long unixTime = (ts - dt.Ticks) / 10000000;

        return unixTime;
    }
    /// <summary>
    /// Before server time arrives it returns the raw millisecond tick count and queues the uuid for
    /// conversion. Afterwards it returns serverTs plus whole elapsed seconds: serverTs 1,000,000,
    /// clientTick 50,000 and a tick count of 62,500 give 1,000,012.
    /// </summary>
    private static long GetTs(string uuid)
    {
        long serverTime;
        if (serverTs == 0)
        {
            serverTime = Environment.TickCount;
            needRestTsUuidList.Add(uuid);
        }
        else
        {
            serverTime = (Environment.TickCount - clientTick) / 1000 + serverTs;
        }

        return serverTime;
    }
    /// <summary>
    /// Converts queued raw timestamps on repeat records with the same formula as the guide path,
    /// re-signs them and replaces each status entry with a fresh unsent one so the status ts
    /// matches. Uuids of guide records are skipped because they are not found here.
    /// </summary>
    private static void RebaseRepeatPointTs()
    {
        for (int i = 0; i < needRestTsUuidList.Count; i++)
        {
            string uuid = needRestTsUuidList[i];
            RepeatPointData p = repeatPointDataList.Find((x) => { return x.uuid == uuid; });
            if (p == null)
            {
                continue;
            }
            p.ts = (p.ts - clientTick) / 1000 + serverTs;
            p.sign = p.GetSign(app_secret);
            repeatPointDataSendedDic[p.uuid] = new RepeatPointDataStatus(p, false);
        }
    }
    /// <summary>
    /// Current estimated server time in seconds; unlike GetTs(uuid) it queues nothing.
    /// </summary>
    private static long GetTs()
    {
        long serverTime = (Environment.TickCount - clientTick) / 1000 + serverTs;

        return serverTime;
    }
    /// <summary>
    /// The 16 GUID bytes encode to 24 Base64 characters ending in "=="; trimming the padding leaves
    /// a 22 character id.
    /// </summary>
    private static string GetUuid()
    {
        Guid guid = Guid.NewGuid();
        string cguid = guid.ToString("N");
        string GuidString = Convert.ToBase64String(guid.ToByteArray());
        GuidString = GuidString.Trim('=');
        return GuidString;
    }
    /// <summary>
    /// PlayerPrefs keys; the list and status keys of the repeat records are always written
    /// together.
    /// </summary>
    private const string dataKey = "DataStatisticsManager";
    private const string uvDataKey = "DataStatisticsManager_repeat";
    private const string uvDataStatus = "DataStatisticsManager_repeatStatus";
    #endregion
}
