// Stand-in for the channel SDK's event handler (channelsdk): it only relays what the device SDK reports, and no device SDK is present, so nobody signs in and nothing is paid.
using System;
using UnityEngine;

namespace channelsdk
{
    public class ChannelSDKEventHandler : MonoBehaviour
    {
        public Action<string> loginFailed;
        public Action<UserInfo> loginSuc;
        public Action<string> logoutFailed;
        public Action<string> logoutSuc;
        public Action<PayResult> paySuc;
        public Action<string> payFailed;
        public Action<string> payCancle;
        public Action<string> payQrCode;
        public Action<string> payHttpsPost;
    }
}
