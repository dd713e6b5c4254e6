/*
 * Models scheduled timer entries. The abstract base holds the id, the interval and the next tick.
 * The generic subclasses add one delegate together with zero to three stored arguments. Because
 * Action is typed as the base Delegate, entries of every arity can sit in one collection and be
 * fired through DoAction without the caller knowing the signature. The delegate and its arguments
 * have to be assigned before DoAction is called.
 */
using System;

namespace Core
{
    internal abstract class AbsTimerData
    {
        uint m_nTimerId;//唯一的id
        int m_nInterval;//时间间隔 毫秒
        ulong m_unNextTick;//下次执行时间（基于系统开始运行的毫秒数）

        //返回类型作为对象成员没有什么用处，所以将这个转成delete
        //但是不能只返回一个基类，因为基类保存属性有待考虑
        public abstract Delegate Action { get; set; }
        /// <summary>
        /// Each subclass calls its stored delegate with the arguments held at the moment of the
        /// call, so changing Arg1 and the others before a tick changes what is passed.
        /// </summary>
        public abstract void DoAction();
        public uint NTimerId
        {
            set { m_nTimerId = value; }
            get { return m_nTimerId; }
        }
        public int NInterval
        {
            set
            { m_nInterval = value; }
            get { return m_nInterval; }
        }
        public ulong UnNextTick
        {
            set { m_unNextTick = value; }
            get { return m_unNextTick; }
        }
    }

    internal class TimerData : AbsTimerData
    {
        Action m_action;

        /// <summary>
        /// The setter converts the delegate with as. A delegate of any other signature leaves
        /// m_action null, and DoAction would then throw NullReferenceException.
        /// </summary>
        public override Delegate Action
        {
            get
            {
                return m_action;
            }
            set
            {
                m_action = value as Action;
            }
        }

        /// <summary>
        /// Calls the stored Action with no arguments. Nothing here checks for null, so the caller
        /// has to make sure a matching delegate was assigned.
        /// </summary>
        public override void DoAction()
        {
            m_action();
        }
    }

    internal class TimerData<T> : AbsTimerData
    {
        Action<T> m_action;
        T m_arg1;

        public override Delegate Action
        {
            get
            {
                return m_action;
            }
            set
            {
                // Only an Action<T> survives this conversion. For TimerData<int>, an Action<int>
                // is stored, while an Action<string> becomes null.
                m_action = value as Action<T>;
            }
        }

        public T Arg1
        {
            get { return m_arg1; }
            set { m_arg1 = value; }
        }

        /// <summary>
        /// With Action&lt;int&gt; stored and Arg1 = 5, this calls the delegate with 5.
        /// </summary>
        public override void DoAction()
        {
            m_action(m_arg1);
        }
    }

    internal class TimerData<T, U> : AbsTimerData
    {
        Action<T, U> m_action;
        T m_arg1;
        U m_arg2;
        public override Delegate Action
        {
            get
            {
                return m_action;
            }
            set
            {
                // This needs an exact Action<T, U>. Two separate single-argument delegates would
                // not convert and would leave the field null.
                m_action = value as Action<T, U>;
            }
        }
        public T Arg1
        {
            get { return m_arg1; }
            set { m_arg1 = value; }
        }

        public U Arg2
        {
            get { return m_arg2; }
            set { m_arg2 = value; }
        }

        public override void DoAction()
        {
            // The arguments go in the order Arg1 then Arg2, matching the type parameters T and U.
            m_action(m_arg1, m_arg2);
        }
    }

    internal class TimerData<T, U, V> : AbsTimerData
    {
        Action<T, U, V> m_action;
        T m_arg1;//参数
        U m_arg2;
        V m_arg3;
        public override Delegate Action
        {
            get
            {
                return m_action;
            }
            set
            {
                // As with the other arities, a delegate of the wrong shape is turned into null
                // here instead of throwing at assignment time.
                m_action = value as Action<T, U, V>;
            }
        }
        public T Arg1
        {
            get { return m_arg1; }
            set { m_arg1 = value; }
        }

        public U Arg2
        {
            get { return m_arg2; }
            set { m_arg2 = value; }
        }
        public V Arg3
        {
            get { return m_arg3; }
            set { m_arg3 = value; }
        }
        public override void DoAction()
        {
            // The three stored arguments are passed in declaration order. Each one keeps its
            // type's default value if it was never set.
            m_action(m_arg1,m_arg2,m_arg3);
        }
    }
}
