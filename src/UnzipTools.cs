/*
 * Stack-based object pools. GetNode pops a pooled instance or creates a new one with the
 * parameterless constructor. RecoveryNode returns an instance unless the stack is already over its
 * cap. The cap comes from the instance field, or from the shared global of 20 when that field is
 * zero or less.
 */
using System.Collections.Generic;

//对象池
public class SimpleObjectPollGlobal
{
    public static int m_MaxCount = 20;
}

//对象池
public class SimpleObjectPoll<T> where T : new()
{
    /// <summary>
    /// Set only to 0 in the constructor, so RecoveryNode always uses
    /// SimpleObjectPollGlobal.m_MaxCount.
    /// </summary>
    private int m_MaxCount;
    private Stack<T> m_Stack;

    public SimpleObjectPoll()
    {
        m_MaxCount = 0;
        m_Stack = new Stack<T>();
    }

    public T GetNode()
    {
        T node;
        if (m_Stack.Count > 0)
        {
            node = m_Stack.Pop();
        }
        else
        {
            node = new T();
        }
        return node;
    }

    public void RecoveryNode(T node)
    {
        int maxCount = m_MaxCount;
        if (maxCount <= 0)
        {
            maxCount = SimpleObjectPollGlobal.m_MaxCount;
        }
        // The check is Count > maxCount, so pushes still go through at exactly maxCount. With the
        // global 20, the stack can hold up to 21 nodes; after that, returned nodes are dropped.
        if (m_Stack.Count > maxCount)
        {
            return;
        }
        m_Stack.Push(node);
    }

    // 删除对象池
    public void Release()
    {
        // Release sets the stack to null, so it must be the last call on the pool. Any later
        // GetNode or RecoveryNode would throw a NullReferenceException.
        if (m_Stack != null)
        {
            m_Stack.Clear();
            m_Stack = null;
        }
    }
}
