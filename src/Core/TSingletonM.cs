using UnityEngine;

namespace Core
{
    /// <summary>
    /// MonoBehaviour singleton. GetInstance returns the registered instance, else the component
    /// already in the scene, else a new GameObject carrying it.
    /// </summary>
    public class TSingletonM<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T m_instance;

        public static T GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = FindObjectOfType<T>();
                if (m_instance == null)
                {
                    GameObject go = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(go);
                    m_instance = go.AddComponent<T>();
                }
            }
            return m_instance;
        }
    }
}
