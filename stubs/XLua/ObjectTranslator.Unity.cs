// Stands in for XLua's generated pushers of engine structs: plain boxed values here.
using System;
using UnityEngine;

namespace XLua
{
    public partial class ObjectTranslator
    {
        public void PushUnityEngineVector2(IntPtr L, Vector2 val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineVector3(IntPtr L, Vector3 val)
        {
            PushAny(L, val);
        }

        public void PushUnityEngineQuaternion(IntPtr L, Quaternion val)
        {
            PushAny(L, val);
        }

        public void UpdateUnityEngineVector3(IntPtr L, int index, Vector3 val)
        {
            UpdateValue(L, index, val);
        }
    }
}
