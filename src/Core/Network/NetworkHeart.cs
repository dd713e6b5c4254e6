/*
 * Runs a periodic heartbeat that counts unanswered beats and drives a small connection state
 * machine. StartHeart registers one TimerHeap timer whose callback raises a miss counter and
 * invokes the given send action; ResetCount or a switch to Connect sets that counter back to zero.
 * When misses pile up, the state moves to End, which disconnects NetworkProxy and shows a dialog
 * whose two buttons either retry through Reconnect or return to the login panel.
 */
using System;
using UI;
using UnityEngine;
using proxy;
using Core;


namespace Core.Network
{
	public class NetworkHeart
	{
		private string networkHeartName = string.Empty;
		private uint m_heartTimer;
		private NetworkState m_curNetworkState = NetworkState.None;

		/// <summary>
		/// Read only when the timer is created, so a new value takes effect on the next StartHeart.
		/// </summary>
		public static int HeartInterval = 2000;//心跳包时间间隔 毫秒
		public static int MaxMissConnectCount = 5;//最大错过心跳包数量
		private int m_missConnectCount;//错过心跳数量
		
		private uint m_reconnectTimer;
		
		private const int MaxReconnectCount = 3; //最大重连次数
		private const int m_slowReconnectInterval = 8000;//慢速重连时间  毫秒
		private const int m_fastReconnectInterval = 4000;//快速重连时间  毫秒

		/// <summary>
		/// Static, so it pauses or resumes beats for every instance at once.
		/// </summary>
		public static bool isOpenHeartBeat = true;//是否开始心跳包
		
		public NetworkHeart(string name)
		{
			networkHeartName = name;
		}

		public void StartHeart(Action heartBeatAction)
		{
			__CreateHeartBeat(heartBeatAction);
		}

		private void __CreateHeartBeat(Action heartBeatAction)
		{
			
			// Removing the previous timer keeps repeated StartHeart calls from stacking callbacks.
			if (m_heartTimer > 0)
			{
				TimerHeap.DelTimer(m_heartTimer);
			}
			
			m_heartTimer = TimerHeap.AddTimer(1000, NetworkHeart.HeartInterval, (() => {
				
				if (m_curNetworkState == NetworkState.End)
					return;

				if (!isOpenHeartBeat)
				{
					return;
				}

				// Ticks while the app is paused return before counting, so background time never
				// adds misses.
				if (TSingletonM<Main>.GetInstance().IsApplicationPause())
				{
					Debug.Log("应用切换到后台,不发送心跳包.."+m_missConnectCount); 
					return;
				}

				//提前五秒弹出
				var likeTimer = MaxMissConnectCount - 1;
				// With MaxMissConnectCount at 5 and no reset, ticks one to five each send and
				// raise the count from 0 to 5. The fifth tick also opens the waiting panel, since
				// the count is 4 when it checks. The sixth tick sees 5 and switches to End.
				if (likeTimer > 0 && m_missConnectCount == likeTimer)
				{
					WaitingPanel.Open(5f,true,0.5f);
				}
				
				if (m_missConnectCount >= MaxMissConnectCount)
				{
					Debug.Log(string.Format(networkHeartName + "心跳超时--->{0}/{1}", m_missConnectCount, MaxMissConnectCount));
					this.ChangeNetworkState(NetworkState.End);
					
					return;
				}
				m_missConnectCount++;/*断线达到一定次数要进入，完全断线的状态*/
				
				if (heartBeatAction != null)
				{
					heartBeatAction();
				}
				
			}));
			
			
		}

		public void ResetCount()
		{
			if (m_reconnectTimer != 0)
			{
				TimerHeap.DelTimer(m_reconnectTimer);
				m_reconnectTimer = 0;
			}
			
			m_missConnectCount = 0;
		}

		public void Release()
		{
			if (m_heartTimer > 0)
			{
				TimerHeap.DelTimer(m_heartTimer);
				m_heartTimer = 0;
			}
		}

		private void __ReconnectServer()
		{
			if (!__IsInternetReachability())
			{
				ChangeNetworkState(NetworkState.End);
				return;
			}
			
			WaitingPanel.Open(5f,true,0.5f);//显示等待断线重连界面
			
			NetworkProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>();
			proxy.OnReconnectCommonServerRequest();
		}
		
		public void ChangeNetworkState(NetworkState state)
		{
			// The state is stored first, so a later Reconnect or Connect re-enables ticks that End
			// had silenced. Reconnect leaves the miss count unchanged, so without ResetCount or
			// Connect the next tick goes straight back to End.
			m_curNetworkState = state;

			switch (state)
			{
				case NetworkState.Connect:

					m_missConnectCount = 0;
					if (m_reconnectTimer > 0)
					{
						TimerHeap.DelTimer(m_reconnectTimer);
						m_reconnectTimer = 0;
					}

					WaitingPanel.Close(false); //关闭断线重连界面
					break;

				case NetworkState.Reconnect:

					if (m_reconnectTimer > 0)
					{
						TimerHeap.DelTimer(m_reconnectTimer);
						m_reconnectTimer = 0;
					}
                    
					this.__ReconnectServer();
					break;

				case NetworkState.End:

				if (m_reconnectTimer > 0)
				{
					TimerHeap.DelTimer(m_reconnectTimer);
					m_reconnectTimer = 0;
				}

				NetworkProxy networkProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<NetworkProxy>();
				if (networkProxy != null)
				{
					networkProxy.Disconnect();//关闭网络
				}

				DialogAction tempAction = new DialogAction();
	            string okText = "100004";
	            string cancelText = "100002";
	            tempAction.Add(okText, () => this.ChangeNetworkState(NetworkState.Reconnect));
				tempAction.Add(cancelText, () => TSingletonM<CustomScenesManager>.GetInstance().GoBackLoginPanel(null));
                
				TSingleton<DialogSystem>.GetInstance().ShowErrorDialogPanel(10003, tempAction, null, null);
				break;
			}

			UnityEngine.Debug.Log("__ChangeNetworkState:" + state);
		}

		public bool __IsInternetReachability()
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				this.ChangeNetworkState(NetworkState.End);
				return false;
			}

			return true;
		}
	}
}
