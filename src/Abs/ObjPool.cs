/*
 * A pool keeps idle objects in a linked list and creates preCount of them up front. Take removes
 * the first one and calls its Init; Recyvle calls Recycle and appends the object at the end. When
 * the pool is empty, Take first creates growCount new objects.
 */
using System.Collections.Generic;

namespace Abs
{
    public class ObjPool<T> where T : IPoolEntity
    {
        private LinkedList<T> PoolCache = new LinkedList<T>();

        public ObjPool(int preCount, int growCount)
        {
            PreCount = preCount;
            GrowCount = growCount;
            Grow(preCount);
        }

        private int PreCount { get; set; }

        private int GrowCount { get; set; }

        private void Grow(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Activator needs T to have a public parameterless constructor.
                PoolCache.AddLast((T)System.Activator.CreateInstance(typeof(T)));
            }
        }

        public T Take()
        {
            T result = default(T);
            if (PoolCache.Count == 0)
            {
                // growCount must be positive: with 0, an empty pool still has no First node, and
                // Take throws.
                Grow(GrowCount);
            }
            LinkedListNode<T> srcNodeT = PoolCache.First;
            result = srcNodeT.Value;
            PoolCache.RemoveFirst();
            result.Init();
            return result;
        }

        public void Recyvle(T obj)
        {
            obj.Recycle();
            PoolCache.AddLast(obj);
        }
    }
}
