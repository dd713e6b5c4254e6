/*
 * Base for proxies: it ties notification hooks to the Init and Destory lifecycle, wraps protobuf
 * messages into command packages, and saves or loads a proxy's state as JSON in a
 * platform-dependent data folder. Subclasses override AddNotify, RemoveNotify and OnUpdate and
 * call base.Init and base.Destory so the hooks run. SaveData writes the current object, while
 * LoadData returns a new T and leaves copying its fields to the caller.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Core.Network;
using Google.Protobuf;

namespace proxy
{
    public class ProxyBase
    {
        protected const string ExtensionName = ".json";
        protected const string DataPath = "data";
        public ProxyBase()
        {
            
        }

        public virtual void Init()
        {
            AddNotify();
        }

        public virtual void AddNotify()
        {
            
        }

        public virtual void RemoveNotify()
        {
            
        }

        public virtual void OnUpdate(float deltaTime)
        {
            
        }


        public virtual void Destory()
        {
            RemoveNotify();
        }

        /// <summary>
        /// 获取请求的协议包
        /// </summary>
        /// <param name="command">协议号</param>
        /// <param name="message">协议对象</param>
        /// <returns></returns>
        public virtual MessagePackage GetMessagePackage(UInt16 command, IMessage message)
        {
            byte[] protoBytes = null;
            // A null message gives an empty body, never a null one.
            if (message == null)
                protoBytes = new byte[0];
            else
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // Writes the message's protobuf encoding with no length prefix; the package
                    // body is exactly those bytes.
                    Google.Protobuf.MessageExtensions.WriteTo(message, stream);
                    protoBytes = stream.ToArray();
                }
            }
            MessagePackage package = new MessagePackage();
            package.command = command;
            package.body = protoBytes;
            return package;
        }

        public MessagePackage GetMessagePackage<T>(UInt16 command, T message) where T : IMessage
        {
            // Forwards to the virtual overload, so a subclass override also handles the generic
            // calls.
            return GetMessagePackage(command, (IMessage)message);
        }

        public virtual void SaveData(string fileName)
        {
            StringBuilder builder = new StringBuilder();
            // Outside the Windows editor the file sits directly under persistentDataPath; LoadData
            // builds the same path.
            builder.AppendFormat("{0}//", Application.persistentDataPath);
            string dataPath = builder.ToString();

            //防止Unity外部链接资源临时目录被收回重新解压文件导致配置数据丢失
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                // The editor folder sits beside the Assets folder, e.g. "C:/proj/Assets" gives
                // "C:/proj/LocalDataPath/".
                int dotIndex = Application.dataPath.LastIndexOf('/');
                dataPath = Application.dataPath.Substring(0, dotIndex + 1) + "LocalDataPath/";
            }

            if (!Directory.Exists(dataPath))
            {
                Directory.CreateDirectory(dataPath);
            }
            dataPath += fileName;
            // Deleting first means the Append mode below always starts from an empty file.
            if(File.Exists(dataPath))
            {
                File.Delete(dataPath);
            }
            // SerializeObject uses the runtime type, so the public fields and properties a
            // subclass declares end up in the file.
            using (FileStream fs = new FileStream(dataPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite))
            {
                using (StreamWriter sw = new StreamWriter(fs))
                {
                    //序列化数据
                    string dataJsonString = JsonConvert.SerializeObject(this);
                    //保存数据
                    sw.Write(dataJsonString);
                    sw.Flush();
                    sw.Dispose();
                    sw.Close();
                }
                fs.Close();
            }
        }

        protected virtual object LoadData<T>(string fileName)
        {
            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}//", Application.persistentDataPath);
            string dataPath = string.Empty;
            //防止Unity外部链接资源临时目录被收回重新解压文件导致配置数据丢失
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                int dotIndex = Application.dataPath.LastIndexOf('/');
                // Must match the editor folder in SaveData, or saved data is not found.
                dataPath = Application.dataPath.Substring(0, dotIndex + 1) + "LocalDataPath/";
                dataPath += fileName;
            }
            else
            {
                builder.Append(fileName);
                dataPath = builder.ToString();
            }
            // A missing file is logged and yields null.
            if (!File.Exists(dataPath))
            {
                Debug.LogError(string.Format("{0}.{1}", dataPath, "Can not find"));
                return null;
            }

            string dataJsonString = null;
            using (FileStream fs = new FileStream(dataPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                using (StreamReader sr = new StreamReader(fs))
                {
                    dataJsonString = sr.ReadToEnd();
                    sr.Dispose();
                    sr.Close();
                }
                fs.Close();
            }

            object data = null;
            // An empty file also yields null, so callers handle null in both cases.
            if (dataJsonString != null && dataJsonString.Length > 0)
            {
                // Deserializes into a new T, not into this instance.
                data = JsonConvert.DeserializeObject<T>(dataJsonString);
            }
            return data;
        }
    }
}
