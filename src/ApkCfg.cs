/*
 * Keeps build settings, such as the channel and the debug flag, in a static Hashtable. Save writes
 * them as JSON to a text file under the project's Resources folder, and GetValue reads single keys
 * back from the Resources text asset of the same name.
 */
using System.IO;
using System;
using System.Collections;
using UnityEngine;
public class ApkCfg
{
    public static string APKCONFIG_ROOT_PATH = Application.dataPath + "/Resources/";
    public static string CONFIG_FILENAME = "Apkcfg";
    public static string CONFIG_FILE_SUFFIX = ".txt";
    public static string APKCONFIG_FULL_PATH = APKCONFIG_ROOT_PATH + CONFIG_FILENAME + CONFIG_FILE_SUFFIX;
    
    public static string GAME_DEBUG_MODE = "GAME_DEBUG_MODE";
    public static string CHANNEL_TYPE = "CHANNEL_TYPE";

    /// <summary>
    /// Shared by AddConfig and Save; setting a key that already exists replaces its value.
    /// </summary>
    public static Hashtable ht = new Hashtable();
    public static void AddConfig<T>(string key, T value)
    {
        ht[key] = value;
    }
    public static void SaveDefault(string channelType, bool isDebug)
    {
        AddConfig<string>(CHANNEL_TYPE, channelType);
        AddConfig<bool>(GAME_DEBUG_MODE, isDebug);
        Save();
    }
    public static void Save()
    {
        // FileMode.Create overwrites any earlier file, so only the keys currently in ht are kept.
        using (FileStream fs = new FileStream(APKCONFIG_FULL_PATH, FileMode.Create))
        {
            string jsonstr = MiniJSON.jsonEncode(ht);
            Debug.Log("apkcfg path:" + APKCONFIG_FULL_PATH);
            Debug.LogError("json:" + jsonstr);
            byte[] bt = System.Text.Encoding.UTF8.GetBytes(jsonstr);
            fs.Write(bt, 0, bt.Length);
        }
    }
    public static T GetValue<T>(string key)
    {
        // The asset is loaded and parsed again on every call; nothing is cached.
        TextAsset ta = Resources.Load<TextAsset>(CONFIG_FILENAME);
        //常规json 被封装成了 Hashtable 和 Array 对象。
        Hashtable jsonobj = MiniJSON.jsonDecode(ta.text) as Hashtable;
        if (jsonobj.ContainsKey(key))
        {
            // For value types this cast unboxes, so T must match the decoded value's runtime type
            // exactly or it throws.
            return (T)jsonobj[key];
        }
        else
        {
            Debug.Log(APKCONFIG_FULL_PATH + ":json不存在该值:" + key);
            return default(T);
        }
    }
}
