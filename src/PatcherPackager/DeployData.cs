/*
 * Describes a deployable build and its per-content version chains as XML, loads and saves it on
 * disk or fetches it over HTTP, and walks those chains to find which update packages a client
 * still needs. DeployData holds three lists of VersionData, each entry keyed by a type and name
 * pair. GetVersionData finds an entry, GetChannelDataVersions exposes its VersionDataItem list,
 * and the chain methods step from an item to the item whose CurrentVersion equals that item's
 * NextVersion. ChannelDataFileList holds file records with the same load, save and download
 * pattern.
 */
namespace PatcherPackager {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml.Serialization;
    using UnityEngine;

    public class DeployData {
        // Fields
        [XmlElement] public int bigVersion = 1;
        [XmlElement] public String name;
        [XmlElement] public int resourceVersion;
        [XmlElement] public int smallVersion;

        // Methods
        public DeployData() {
        }

        /// <summary>
        /// XmlArray names the wrapping element and XmlArrayItem names each child, giving XML shaped
        /// like &lt;GamesVersions&gt;&lt;Games .../&gt;&lt;/GamesVersions&gt;; HideInInspector only
        /// hides the property in the Unity inspector.
        /// </summary>
        [HideInInspector, XmlArray("GamesVersions"), XmlArrayItem("Games")]
        public List<VersionData> GamesVersions { get; set; }

        [HideInInspector, XmlArray("MapsVersions"), XmlArrayItem("Map")]
        public List<VersionData> MapsVersions { get; set; }

        [HideInInspector, XmlArray("TopicsVersions"), XmlArrayItem("Topics")]
        public List<VersionData> TopicsVersions { get; set; }
        
        // Methods
        public string GetFolderName() {
            // Joins the three numbers with dots, so bigVersion 1, smallVersion 2, resourceVersion
            // 3 gives "1.2.3".
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}.{1}.{2}", this.bigVersion, this.smallVersion, this.resourceVersion);
            return builder.ToString();
        }

        /// <summary>
        /// Searches maps, then games, then topics, and returns the first entry whose type and name
        /// both match exactly, so an entry in MapsVersions wins over one with the same pair in a
        /// later list.
        /// </summary>
        public VersionData GetVersionData(string type, string name) {
            foreach (VersionData data in this.MapsVersions) {
                if ((data.CurVersionType == type) && (data.CurVersionName == name)) {
                    return data;
                }
            }
            foreach (VersionData data2 in this.GamesVersions) {
                if ((data2.CurVersionType == type) && (data2.CurVersionName == name)) {
                    return data2;
                }
            }
            foreach (VersionData data3 in this.TopicsVersions) {
                if ((data3.CurVersionType == type) && (data3.CurVersionName == name)) {
                    return data3;
                }
            }
            return null;
        }

        /// <summary>
        /// Follows the NextVersion chain from curVersion and collects each later item that carries
        /// file data. For example, if the chain runs 1.0.0 to 1.0.1 to 1.0.2 and only 1.0.2 has a
        /// file, then calling with "1.0.0" returns just the 1.0.2 item. The starting version itself
        /// is never added.
        /// </summary>
        public List<VersionDataItem> GetAllNeedToDownload(string type, string name, string curVersion) {
            List<VersionDataItem> list = new List<VersionDataItem>();
            VersionDataItem channelDataVersion = null;
            do {
                channelDataVersion = this.GetNextChannelDataVersion(type, name, curVersion);
                if (channelDataVersion != null) {
                    // An item without file data adds nothing to the list, but the walk still moves
                    // on through it to the next version.
                    if (channelDataVersion.CurrentFileData == null) {
                        Debug.Log("没有版本信息不需要下载-->" + channelDataVersion.CurrentVersion);
                        curVersion = channelDataVersion.CurrentVersion;
                    }
                    else {
                        list.Add(channelDataVersion);
                        curVersion = channelDataVersion.CurrentVersion;
                    }
                }
            }
            while (channelDataVersion != null);
            return list;
        }

        /// <summary>
        /// Returns the first item whose CurrentVersion equals curVersion by exact string match, or
        /// null when the type and name pair has no entry or no item matches.
        /// </summary>
        public VersionDataItem GetCurChannelDataVersion(string type, string name, string curVersion) {
            List<VersionDataItem> channelDataVersions = this.GetChannelDataVersions(type, name);
            VersionDataItem item = null;
            if (channelDataVersions == null) {
                return item;
            }
            for (int i = 0; i < channelDataVersions.Count; i++) {
                VersionDataItem item2 = channelDataVersions[i];
                if (item2.CurrentVersion == curVersion) {
                    item = item2;
                    break;
                }
            }
            return item;
        }

        public VersionDataItem GetNextChannelDataVersion(string type, string name, string curVersion) {
            List<VersionDataItem> channelDataVersions = this.GetChannelDataVersions(type, name);
            // When this lookup succeeds, the list fetched above is known to be non-null, because
            // both calls resolve the same type and name.
            VersionDataItem curChannelDataVersion = this.GetCurChannelDataVersion(type, name, curVersion);
            if (curChannelDataVersion != null) {
                for (int i = 0; i < channelDataVersions.Count; i++) {
                    VersionDataItem item2 = channelDataVersions[i];
                    if (item2.CurrentVersion == curChannelDataVersion.NextVersion) {
                        return item2;
                    }
                }
            }
            else {
                // A missing current version is logged as an error and returns null, which also
                // ends the walk in GetAllNeedToDownload.
                Debug.LogError("错误:不存在当前类型的版本--->" + type + "|" + name);
            }
            return null;
        }

        /// <summary>
        /// Looks for the chain's starting item, meaning an item that no later item in the list
        /// names as its NextVersion. Only items after index i are checked, so list order affects
        /// the result. Returns null if the pair has no entry.
        /// </summary>
        public VersionDataItem GetOriginalChannelDataVersion(string type, string name) {
            VersionDataItem item = null;
            List<VersionDataItem> channelDataVersions = this.GetChannelDataVersions(type, name);
            if (channelDataVersions != null) {
                for (int i = 0; i < channelDataVersions.Count; i++) {
                    item = channelDataVersions[i];
                    bool flag = true;
                    for (int j = i + 1; j < channelDataVersions.Count; j++) {
                        if (item.CurrentVersion == channelDataVersions[j].NextVersion) {
                            flag = false;
                            break;
                        }
                    }
                    if (flag) {
                        break;
                    }
                }
            }
            return item;
        }

        public List<VersionDataItem> GetChannelDataVersions(string type, string name) {
            VersionData versionData = this.GetVersionData(type, name);
            if (versionData != null) {
                return versionData.Versions;
            }
            return null;
        }

        /// <summary>
        /// Every exception, such as a missing file or malformed XML, is swallowed, so callers only
        /// see a null result.
        /// </summary>
        public static DeployData LoadAtPath(string path) {
            DeployData data = null;
            try {
                using(FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(DeployData));
                    data = serializer.Deserialize(stream) as DeployData;
                    stream.Dispose();
                }
            }catch {
            }
            return data;
        }

        /// <summary>
        /// FileMode.Create overwrites any existing file at the path. Unlike LoadAtPath, errors here
        /// are passed on to the caller.
        /// </summary>
        public void Save(string path) {
            using(FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write)) {
                XmlSerializer serializer = new XmlSerializer(typeof(DeployData));
                serializer.Serialize(stream, this);
                stream.Dispose();
            }
        }

        /// <summary>
        /// A Unity coroutine that must be driven by StartCoroutine. The callback runs only after a
        /// successful request and parse, so on a network or HTTP error the caller gets no callback.
        /// </summary>
        public static IEnumerator DownloadFromUrl(string url, Action<DeployData> callback) {
            var request = UnityEngine.Networking.UnityWebRequest.Get(url);

            yield return request.SendWebRequest();

            if (request.isHttpError || request.isNetworkError) {
                Debug.LogError(request.responseCode);
                Debug.LogError(request.error + " URL->" + url);
                // Tells listeners that the update failed, reporting it as a network disconnect for
                // both HTTP and network errors.
                Core.EventDispatcher.TriggerEvent("EventsType.UpdateLoadingError", UI.UpdateErrorEnum.Network_Disconnect);
            }
            else {
                // The try also wraps the callback, so an exception thrown by the callback is
                // caught and logged here.
                try {
                    if (request.downloadHandler.data == null) {
                        Debug.LogError("数据为空-->" + url);
                        yield break;
                    }

                    DeployData data = null;

                    using (var ms = new System.IO.MemoryStream(request.downloadHandler.data))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(DeployData));
                        data = serializer.Deserialize(ms) as DeployData;
                        ms.Dispose();
                    }

                    if (callback != null)
                    {
                        callback(data);
                    }
                }catch(System.Exception e) {
                    Debug.LogError(e);
                }
            }
        }    
    }

    /// <summary>
    /// The same three-part version as DeployData, stored as XML attributes; GetVersion formats it
    /// the same way as GetFolderName.
    /// </summary>
    [Serializable]
    public class ChannelData {
        [XmlAttribute]
        public string Name { get; set; }
        [XmlAttribute]
        public string Build { get; set; }
        [XmlAttribute]
        public int BigVersion { get; set; }
        [XmlAttribute]
        public int SmallVersion { get; set; }
        [XmlAttribute]
        public int ResourceVersion { get; set; }

        public string GetVersion() {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}.{1}.{2}", this.BigVersion, this.SmallVersion, this.ResourceVersion);
            return builder.ToString();
        }
    }

    /// <summary>
    /// One entry per type and name pair; Versions holds the chain items that the DeployData lookups
    /// walk.
    /// </summary>
    [Serializable]
    public class VersionData {
        [XmlAttribute]
        public string CurVersionType { get; set; }
        [XmlAttribute]
        public string CurVersionName { get; set; }

        [XmlArrayItem("Version"), XmlArray("Versions")]
        public List<VersionDataItem> Versions { get; set; }
    }

    /// <summary>
    /// A single link in a version chain: NextVersion names the CurrentVersion of the following
    /// item, and a null CurrentFileData means moving to this version downloads nothing.
    /// </summary>
    [Serializable]
    public class VersionDataItem {
        [XmlAttribute]
        public String CurrentVersion { get; set; }
        [XmlAttribute]
        public String NextVersion { get; set; }
        [XmlElement]
        public ChannelDataFile CurrentFileData { get; set; }
    }

    [Serializable]
    public class ChannelDataFileList {
        [XmlArrayItem("File"), XmlArray("DataList")]
        public List<ChannelDataFile> DataFile = new List<ChannelDataFile>();

        /// <summary>
        /// A coroutine with no try block, so a deserialization error ends the coroutine instead of
        /// being logged. On failure the error is only logged and the callback is not called.
        /// </summary>
        public static IEnumerator DownloadFromUrl(string url, Action<ChannelDataFileList> callback) {
            var request = UnityEngine.Networking.UnityWebRequest.Get(url);

            yield return request.SendWebRequest();
            if (request.isHttpError || request.isNetworkError) {
                Debug.LogError(request.error + "URL:" + url);
            }
            else {
                // The request is only disposed on this path, after the response has been parsed.
                if (request.isDone) 
                {
                    ChannelDataFileList result = null;

                    System.IO.Stream source = new System.IO.MemoryStream(request.downloadHandler.data);
                    XmlSerializer serializer = new XmlSerializer(typeof(ChannelDataFileList));
                    result = serializer.Deserialize(source) as ChannelDataFileList;
                    request.Dispose();
                    if (callback != null) {
                        callback(result);
                    }
                }
                else {
                    Debug.LogError("下载ChannelDataFileList失败!");
                }
            }
        }

        /// <summary>
        /// Like DeployData.LoadAtPath, it returns null on any read or parse failure.
        /// </summary>
        public static ChannelDataFileList LoadAtPath(string path) {
            ChannelDataFileList result = null;
            try {
                using(FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read)) {
                    XmlSerializer serializer = new XmlSerializer(typeof(ChannelDataFileList));
                    result = serializer.Deserialize(stream) as ChannelDataFileList;
                    stream.Dispose();
                    stream.Close();
                }
            }
            catch {

            }
            return result;
        }

        public void Save(string path) {
            using(FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write)) {
                XmlSerializer serializer = new XmlSerializer(typeof(ChannelDataFileList));
                serializer.Serialize(stream, this);
                stream.Dispose();
                stream.Close();
            }
        }
    }

    /// <summary>
    /// FileName is written as an attribute, and the path, zip size and hash are written as child
    /// elements.
    /// </summary>
    [Serializable]
    public class ChannelDataFile {
        [XmlAttribute]
        public string FileName { get; set; }

        [XmlElement]
        public String FilePath { get; set; }
        [XmlElement]
        public int CurrentZipFileSize { get; set; }
        [XmlElement]
        public string CurrentZipHash { get; set; }
    }
}
