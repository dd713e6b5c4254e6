using UnityEngine;

namespace ResourceLoader
{
    /// <summary>
    /// One asset bundle shared by every load that names it, with a reference count of its users.
    /// </summary>
    public class AssetCache
    {
        public enum State
        {
            NotLoad,
            Loading,
            Loaded,
        }

        public string Name { get; internal set; }
        public AssetBundle AssetBundle { get; internal set; }
        public State AssetState { get; internal set; }
        public AssetCache[] Dependencies { get; internal set; }
        public int ReferenceCount { get; set; }

        public void Retain()
        {
            ReferenceCount++;
        }

        public void Release()
        {
            ReferenceCount--;
        }

        public bool IsUnused()
        {
            return ReferenceCount <= 0;
        }
    }
}
