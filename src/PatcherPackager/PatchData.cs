using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Networking;

namespace PatcherPackager
{
    /// <summary>
    /// Version record of the installed resources: the build folder on the resource server, the
    /// version triple, the versions whose base data exists on the server, and every bundle with
    /// its hash. Stored as XML under AssetBundles/PatchData.
    /// </summary>
    [Serializable]
    public class PatchData : IComparable<PatchData>
    {
        [XmlAttribute]
        public string Build { get; set; }

        [XmlAttribute]
        public int BigVersion { get; set; }

        [XmlAttribute]
        public int SmallVersion { get; set; }

        [XmlAttribute]
        public int ResourceVersion { get; set; }

        [XmlArray("HistoryVersions"), XmlArrayItem("Version")]
        public List<string> HistoryVersions { get; set; } = new List<string>();

        [XmlArray("Bundles"), XmlArrayItem("Bundle")]
        public List<BundleData> Bundles { get; set; } = new List<BundleData>();

        public string GetCurrentVersion()
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}.{1}.{2}", this.BigVersion, this.SmallVersion, this.ResourceVersion);
            return builder.ToString();
        }

        /// <summary>
        /// Orders by BigVersion, then SmallVersion, then ResourceVersion; a null other counts as
        /// older.
        /// </summary>
        public int CompareTo(PatchData other)
        {
            if (other == null)
                return 1;
            int ret = this.BigVersion.CompareTo(other.BigVersion);
            if (ret == 0)
            {
                ret = this.SmallVersion.CompareTo(other.SmallVersion);
                if (ret == 0)
                {
                    ret = this.ResourceVersion.CompareTo(other.ResourceVersion);
                }
            }
            return ret;
        }

        public BundleData GetBundleData(string name)
        {
            return Bundles.Find(v => v.Name == name);
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be parsed.
        /// </summary>
        public static PatchData LoadAtPath(string path)
        {
            PatchData data = null;
            try
            {
                using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(PatchData));
                    data = serializer.Deserialize(stream) as PatchData;
                }
            }
            catch
            {
            }
            return data;
        }

        /// <summary>
        /// Coroutine. Reads the file through UnityWebRequest, because StreamingAssets may sit
        /// inside the package where file APIs cannot reach; the callback gets null on failure.
        /// </summary>
        public static IEnumerator Copy(string path, Action<PatchData> callback)
        {
            var request = UnityWebRequest.Get(path);
            yield return request.SendWebRequest();

            PatchData data = null;
            if (request.isHttpError || request.isNetworkError)
            {
                Debug.LogError(request.error + " URL->" + path);
            }
            else
            {
                try
                {
                    using (var ms = new MemoryStream(request.downloadHandler.data))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(PatchData));
                        data = serializer.Deserialize(ms) as PatchData;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            request.Dispose();
            if (callback != null)
                callback(data);
        }

        public void SaveToPersistent()
        {
            string path = PatcherUtility.GetPersistentPatchDataPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PatchData));
                serializer.Serialize(stream, this);
            }
        }
    }
}
