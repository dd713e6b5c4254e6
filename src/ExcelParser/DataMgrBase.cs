using System;
using System.Collections.Generic;
using System.IO;

namespace ExcelParser
{
    /// <summary>
    /// One table manager: loads "prePath + GetXlsxPath()" and keeps its rows by key.
    /// </summary>
    public abstract class DataMgrBase<T> : IDataMgrBase where T : DataMgrBase<T>, new()
    {
        private static T m_instance;
        public static T instance
        {
            get
            {
                if (m_instance == null)
                    m_instance = new T();
                return m_instance;
            }
        }

        public Dictionary<object, IDataBean> idDataDic = new Dictionary<object, IDataBean>();
        private Type m_keyType;

        protected abstract string GetXlsxPath();
        protected abstract Type GetBeanType();

        /// <summary>
        /// Reads the table afresh and always calls back with its file name; a file missing from
        /// both prePath and the launcher path leaves the table empty and reports false.
        /// </summary>
        public void LoadDataFile(string prePath, Action<string, bool> callback)
        {
            string fileName = GetXlsxPath();
            string path = (prePath ?? string.Empty) + fileName;
            if (path.StartsWith("file://"))
                path = path.Substring("file://".Length);
            // No copy under persistentDataPath yet: the launcher copy shipped in StreamingAssets.
            if (!File.Exists(path))
                path = ExcelConfig.GetPath(true) + fileName;
            idDataDic.Clear();
            bool loaded = File.Exists(path);
            m_keyType = loaded ? ReadTable.ReadRows(File.ReadAllText(path), GetBeanType(), idDataDic) : null;
            if (callback != null)
                callback(fileName, loaded);
        }

        public void Release()
        {
            idDataDic.Clear();
        }

        protected IDataBean _GetDataById(object id)
        {
            if (id == null || m_keyType == null)
                return null;
            object key = id;
            if (id.GetType() != m_keyType)
            {
                try
                {
                    key = Convert.ChangeType(id, m_keyType, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    return null;
                }
            }
            IDataBean bean;
            return idDataDic.TryGetValue(key, out bean) ? bean : null;
        }
    }
}
