/*
 * Carries a load's outcome: the bundle opened and, when loaded by name, the asset.
 */
using System;
using UnityEngine;

namespace ResourceLoader
{
    public class AssetLoadResult<T> where T : UnityEngine.Object
    {
        public AssetLoadResult()
        {
        }
        public T Asset { get; set; }
        public AssetBundle Bundle { get; set; }
    }

}
