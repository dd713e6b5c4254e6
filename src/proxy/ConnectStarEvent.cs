/*
 * Declares the event name that ConnectStarPanel listens for when a round ends. ConnectStarProxy
 * only forwards its lifecycle calls to ProxyBase.
 */
using UnityEngine;
using Core;

using ConnectStar;
namespace proxy
{
    public class ConnectStarEventsType
    {
        public const string ConnectStarFinish = "ConnectStarEventsType.ConnectStarFinish";
    }
    public class ConnectStarProxy : ProxyBase
    {
        public ConnectStarProxy() { }

        public override void Init()
        {
            base.Init();
        }

        public override void Destory()
        {
            base.Destory();
        }

        public override void AddNotify()
        {
            base.AddNotify();
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
        }
    }

    
}
