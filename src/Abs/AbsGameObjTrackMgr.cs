/*
 * Looks up scene GameObjects by name and caches them, and caches each object's components by type.
 * Repeated lookups then skip GameObject.Find and GetComponent. Destroy empties both caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Abs
{
    public abstract class AbsGameObjTrackMgr : ILifecyle
    {
        private Dictionary<string, GameObject> GameObjCacheDic = new Dictionary<string, GameObject>();
        private Dictionary<GameObject, Dictionary<Type, Component>> CompoentCacheDic = new Dictionary<GameObject, Dictionary<Type, Component>>(0);



        public virtual void Init()
        {
        }

        public virtual void Destroy()
        {
            GameObjCacheDic.Clear();
            CompoentCacheDic.Clear();
        }

        public T GetComponent<T>(string objName) where T : Component
        {
            GameObject gameObj = GetGameObj(objName);

            Dictionary<Type, Component> typeComponentDic;
            if (!CompoentCacheDic.TryGetValue(gameObj, out typeComponentDic))
            {
                typeComponentDic = new Dictionary<Type, Component>();
                CompoentCacheDic.Add(gameObj, typeComponentDic);
            }


            System.Type t = typeof(T);
            Component component;
            if (!typeComponentDic.TryGetValue(t, out component))
            {
                // The result is cached even when Unity returns null for a missing component, so
                // later calls return null without searching again.
                component = gameObj.GetComponent<T>();
                typeComponentDic.Add(t, component);
            }


            return component as T;
        }

        public GameObject GetGameObj(string objName)
        {
            GameObject gameObj;
            // Unity's overloaded == treats a destroyed object as null, so a stale cache entry
            // causes a fresh Find.
            if (!GameObjCacheDic.TryGetValue(objName, out gameObj) || gameObj == null)
            {
                gameObj = GameObject.Find(objName);
                if (gameObj != null)
                {
                    GameObjCacheDic[objName] = gameObj;
                }
                else
                {
                    // Throws instead of returning null, so GetComponent never works with a missing
                    // object.
                    throw new Exception($"{objName} 不存在该名字的游戏物体!");
                }
            }
            return gameObj;
        }
    }
}
