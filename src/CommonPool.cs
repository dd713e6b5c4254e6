/*
 * Generic object pool backed by a queue. NewItem reuses a pooled instance or creates one with new
 * T(), and RecycleItem takes instances back until the pool holds Limit items.
 */
using System.Collections.Generic;

public class CommonPool<T> where T : new()
{
    protected Queue<T> _used;

    protected Queue<T> _pool;

    /// <summary>
    /// pool only sets the initial queue capacity; no items are created up front.
    /// </summary>
    public CommonPool(int pool = 5, int limit = 50)
    {
        this._pool = new Queue<T>(pool);
        this.Limit = limit;
        this._used = null;
    }

    /// <summary>
    /// 临时缓冲池超过Limit的时候，不再放进池子里
    /// </summary>
    public int Limit
    {
        get;
        set;
    }

    public virtual T NewItem(bool buf = false)
    {
        var item = (this._pool.Count > 0) ? this._pool.Dequeue() : new T();

        // With buf set, the item is also queued in _used, which holds it until Destroy.
        if (buf)
        {
            RecycleQueue(item);
        }

        return item;
    }

    public virtual void RecycleQueue(T t)
    {
        if (null == _used)
            _used = new Queue<T>(_pool.Count);
        _used.Enqueue(t);
    }

    public virtual void RecycleItem(T item)
    {
        // Beyond Limit the item is dropped, not stored.
        if (this._pool.Count >= this.Limit)
            return;

        this._pool.Enqueue(item);
    }

    /// <summary>
    /// Sets _pool to null, so Destroy must be the last call made on the pool.
    /// </summary>
    public virtual void Destroy()
    {
        this._pool.Clear();
        this._pool = null;
        if (null != _used)
            _used.Clear();
        _used = null;
    }
}
