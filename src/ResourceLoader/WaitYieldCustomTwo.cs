using System;
using UnityEngine;

namespace ResourceLoader
{
    /// <summary>
    /// Keeps a coroutine waiting while the check, given its two arguments, returns true.
    /// </summary>
    public class WaitYieldCustomTwo<T1, T2> : CustomYieldInstruction
    {
        private Func<T1, T2, bool> m_check;
        private T1 m_arg1;
        private T2 m_arg2;

        public WaitYieldCustomTwo(Func<T1, T2, bool> check, T1 arg1, T2 arg2)
        {
            m_check = check;
            m_arg1 = arg1;
            m_arg2 = arg2;
        }

        public override bool keepWaiting
        {
            get { return m_check(m_arg1, m_arg2); }
        }
    }
}
