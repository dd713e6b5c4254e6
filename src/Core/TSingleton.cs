using System;

namespace Core
{
    /// <summary>
    /// Plain singleton: the first GetInstance creates the one instance.
    /// </summary>
    public class TSingleton<T> where T : class
    {
        private static T m_instance;

        public static T GetInstance()
        {
            if (m_instance == null)
            {
                m_instance = (T)Activator.CreateInstance(typeof(T), true);
            }
            return m_instance;
        }
    }
}
