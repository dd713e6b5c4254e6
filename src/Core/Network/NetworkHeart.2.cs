/*
 * Drives a repeating network heartbeat: StartHeart keeps a failure callback, sets the static
 * isOpenHeartBeat flag and registers a repeating timer every HeartInterval, and Release clears the
 * flag and removes that timer. The flag is static, so every instance shares it.
 */
namespace Core.Network
{
    using System;
    using proxy;
    using UnityEngine;
    public partial class NetworkHeart
    {
        private int msgFaildCount;

        public System.Action livenessCheckFaildCB;

        private bool _isInterntReachability;

        public static int HeartInterval = 1000;

        public static int MaxMissConnectCount = 1;

        protected NetworkState mCurrentState = NetworkState.Break;

        public static bool isOpenHeartBeat;

        private static NetworkHeart _instance;

        public NetworkHeart(string str)
        {
            // The string argument is not used; reachability starts as true.
            this._isInterntReachability = true;
        }
        public void StartHeart(Action _action)
        {
            this.livenessCheckFaildCB = _action;
            NetworkHeart.isOpenHeartBeat = true;
            TimerHeap.AddTimerR(0, NetworkHeart.HeartInterval, new Function(NetworkHeart.instance.CheckNetworkStatus));
        }


        public void ResetCount()
        {
            this.msgFaildCount = 0;
        }

        public void Release()
        {
            // Without an earlier StartHeart, or on a second call, the flag is already false and
            // Release does nothing.
            if (NetworkHeart.isOpenHeartBeat)
            {
                NetworkHeart.isOpenHeartBeat = false;
                TimerHeap.DelTimer(new Function(this.CheckNetworkStatus));
            }
        }

        public void ChangeNetworkState(NetworkState state)
        {
            this.mCurrentState = state;
        }

        public bool __IsInternetReachability()
        {
            return this._isInterntReachability;
        }

    }
}
