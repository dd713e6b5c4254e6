/*
 * Drives the match-joining screen. The Monster view shows back and start buttons, the star count
 * and the entry cost. The Join view shows four player slots, a countdown and join/join-end
 * markers. Start asks JoinMatchProxy to join, and the proxy's events then move the panel along:
 * the join event switches to the Join view and starts the countdown, new-player events refill the
 * slots, and the finish event shows the end marker. Init must run before Show, since every later
 * step uses the transforms it caches.
 */
using System;
using System.Collections.Generic;
using COMMON;
using Core;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UI
{
	public class JoinMatchPanel : UIBase
	{
		public JoinMatchPanel()
		{
			this.LayerType = UILayerType.Normal;
			this.PanelShowType = UIShowType.Normal;
			this.AssetBundleName = "ui_joinmatch";
			this.AssetName = "JoinMatchPanel.prefab";
			this.HideNeedDestory = false;
		}

		public override void Init(GameObject go)
		{
			base.Init(go);
			this.m_joinViewTrans = base.Transform.Find("Join");
			this.m_monsterViewTrans = base.Transform.Find("Monster");
			Transform playersRoot = this.m_joinViewTrans.Find("player");
			Transform bossRoot = this.m_monsterViewTrans.Find("Boss001");
			this.m_joinTrans = this.m_joinViewTrans.Find("join");
			this.m_joinEndTrans = this.m_joinViewTrans.Find("join_end");
			this.m_timeText = this.m_joinTrans.Find("time").GetComponent<Text>();
			this.m_startText = this.m_monsterViewTrans.Find("StartBg/Text").GetComponent<Text>();
			this.m_expendText = this.m_monsterViewTrans.Find("start_btn/expend").GetComponent<Text>();
			// Slots are found as player_1 to player_4. m_playerTransList and m_playerNameList
			// share each index, which RefreshPlayer relies on.
			for (int i = 0; i < 4; i++)
			{
				Transform slot = playersRoot.Find("player_" + (i + 1));
				this.m_playerTransList.Add(slot);
				this.m_playerNameList.Add(slot.Find("name").GetComponent<Text>());
			}
			base.SetChildClick("Monster/back_btn", new UnityAction(this.OnClickBack));
			base.SetChildClick("Monster/start_btn", new UnityAction(this.OnClickStart));
			this.m_joinMatchProxy = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.JoinMatchProxy>();
		}

		public override void AddNotify()
		{
			base.AddNotify();
			EventDispatcher.AddEventListener("JoinMatchEventType.JoinMatch", new Action(this.JoinMatch_Callback));
			EventDispatcher.AddEventListener("JoinMatchEventType.NewPlayer", new Action(this.NewPlayer_Callback));
			EventDispatcher.AddEventListener("JoinMatchEventType.JoinMatchFinish", new Action(this.JoinMatchFinish_Callback));
			EventDispatcher.AddEventListener<int>("TvInputKeyUp", new Action<int>(this.TvInputKeyUp));
		}

		public override void RemoveNotify()
		{
			base.RemoveNotify();
			// A new Action over the same method and instance compares equal to the one added in
			// AddNotify, so removal can match it.
			EventDispatcher.RemoveEventListener("JoinMatchEventType.JoinMatch", new Action(this.JoinMatch_Callback));
			EventDispatcher.RemoveEventListener("JoinMatchEventType.NewPlayer", new Action(this.NewPlayer_Callback));
			EventDispatcher.RemoveEventListener("JoinMatchEventType.JoinMatchFinish", new Action(this.JoinMatchFinish_Callback));
			EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", new Action<int>(this.TvInputKeyUp));
		}

		private void TvInputKeyUp(int keyCode)
		{
			// Key presses are ignored unless the UI manager reports this panel as the top panel
			// for TV input. Keys 23 and 66 act as start, 4 acts as back, and any other key does
			// nothing.
			if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.JoinMatchPanel)
			{
				return;
			}
			if (keyCode != 23 && keyCode != 66)
			{
				if (keyCode == 4)
				{
					this.OnClickBack();
				}
			}
			else
			{
				this.OnClickStart();
			}
		}

		public override void OnUpdate(float deltaTime)
		{
			// Before the join response arrives, the state is Nont and no countdown runs.
			if (this.m_joinState == JoinMatchPanel.JoinState.Nont)
			{
				return;
			}
			this.m_deltaTime += deltaTime;
			// The label refreshes at most once per second. The accumulator resets to zero rather
			// than subtracting, so the overshoot is dropped: frames summing to 1.03 s update the
			// label and restart the count at 0.
			if (this.m_deltaTime >= 1f)
			{
				this.m_deltaTime = 0f;
				this.m_timeText.text = this.m_joinMatchProxy.GetRemainingTime().ToString();
			}
		}

		public override void Show(UIData data, Action showCallback)
		{
			base.Show(data, showCallback);
			if (TSingletonM<Main>.GetInstance().CurGameState == GameState.OceanGame)
			{
				RenderSettings.fog = false;
			}
			// Each visit starts with all three slot markers hidden and all names blank, before any
			// player data is applied.
			for (int i = 0; i < this.m_playerTransList.Count; i++)
			{
				Transform slot = this.m_playerTransList[i];
				Transform waitMark = slot.Find("matching_wait");
				Transform readyMark = slot.Find("matching_ready");
				Transform admissionMark = slot.Find("matching_admission");
				waitMark.gameObject.SetActive(false);
				readyMark.gameObject.SetActive(false);
				admissionMark.gameObject.SetActive(false);
			}
			this.m_deltaTime = 0f;
			this.m_joinState = JoinMatchPanel.JoinState.Nont;
			for (int j = 0; j < this.m_playerNameList.Count; j++)
			{
				this.m_playerNameList[j].text = string.Empty;
			}
			// With a proxy, the panel opens on the Monster view with both join markers hidden,
			// since the state was just reset to Nont.
			if (this.m_joinMatchProxy != null)
			{
				this.RefreshView(false);
				this.RefreshJoinState();
			}
			// The star count comes from the current role data. The cost comes from Value1 of
			// global config entry 102, the same entry OnClickStart reads.
			this.m_startText.text = TSingleton<proxy.ProxyManager>.GetInstance().GetProxyByType<proxy.RoleDataProxy>().CurRoleData().star.ToString();
			this.m_expendText.text = "X" + ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(102).Value1.ToString();
		}

		public override void Hide()
		{
			base.Hide();
			// Models are destroyed and the slot index list is cleared together, so the next
			// RefreshPlayer instantiates a model for every occupied slot again.
			for (int i = 0; i < this.m_playerObjList.Count; i++)
			{
				UnityEngine.Object.Destroy(this.m_playerObjList[i]);
			}
			this.m_playerObjList.Clear();
			this.m_playerNumberList.Clear();
		}

		private void RefreshView(bool isJoin = false)
		{
			this.m_joinViewTrans.gameObject.SetActive(isJoin);
			this.m_monsterViewTrans.gameObject.SetActive(!isJoin);
		}

		private void RefreshPlayer()
		{
			// Players beyond the four slots are not shown, because the loop runs over the slot
			// count.
			List<MatchPlayerInfo> matchPlayerList = this.m_joinMatchProxy.GetMatchPlayerList();
			for (int i = 0; i < this.m_playerNameList.Count; i++)
			{
				// These locals are declared inside the loop, so each model callback captures its
				// own slot rather than the last one.
				Transform tempTrans = this.m_playerTransList[i];
				Transform tempWaitTrans = tempTrans.Find("matching_wait");
				Transform tempReadyTrans = tempTrans.Find("matching_ready");
				Transform tempAdmissionTrans = tempTrans.Find("matching_admission");
				this.m_playerNameList[i].text = string.Empty;
				// Occupied slots show the wait marker and the player name; empty slots show the
				// ready marker.
				if (i < matchPlayerList.Count)
				{
					tempWaitTrans.gameObject.SetActive(true);
					tempReadyTrans.gameObject.SetActive(false);
					this.m_playerNameList[i].text = matchPlayerList[i].GetName();
					// m_playerNumberList marks the slots that already have a model, so repeated
					// new-player events create each slot's model only once per visit.
					if (!this.m_playerNumberList.Contains(i))
					{
						this.m_playerNumberList.Add(i);
						Surface surface = matchPlayerList[i].GetSurface();
						// The model arrives through a callback, and only then is the admission
						// marker shown. The model is put on layer 5, parented to the slot, and
						// given a fixed scale, turn and offset.
						PlayerSkinManager.InstanceRoleModel(surface, delegate(GameObject obj)
						{
							this.m_playerObjList.Add(obj);
							tempAdmissionTrans.gameObject.SetActive(true);
							Transform modelTrans = obj.transform;
							modelTrans.gameObject.layer = 5;
							modelTrans.SetParent(tempTrans);
							modelTrans.localScale = Vector3.one * 450f;
							modelTrans.localEulerAngles = Vector3.up * 180f;
							modelTrans.localPosition = new Vector3(0f, -255f, -100f);
						}, null, MecanimBehaviour.AnimationKey.Idle, true);
					}
				}
				else
				{
					tempReadyTrans.gameObject.SetActive(true);
				}
			}
		}

		private void RefreshJoinState()
		{
			// Entering JoinStart also plays voice entry 210501. JoinFinish swaps the join marker
			// for join_end, and Nont hides both.
			if (this.m_joinState == JoinMatchPanel.JoinState.JoinStart)
			{
				EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(210501), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(210501));
				this.m_joinTrans.gameObject.SetActive(true);
				this.m_joinEndTrans.gameObject.SetActive(false);
			}
			else if (this.m_joinState == JoinMatchPanel.JoinState.JoinFinish)
			{
				this.m_joinTrans.gameObject.SetActive(false);
				this.m_joinEndTrans.gameObject.SetActive(true);
			}
			else
			{
				this.m_joinTrans.gameObject.SetActive(false);
				this.m_joinEndTrans.gameObject.SetActive(false);
			}
		}

		private void OnClickBack()
		{
			EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
			UIData uidata = new UIData();
			// The panel lists itself in needHidePanelList so that opening the next panel hides it.
			// The target is the map panel in the ocean game state and the main panel otherwise.
			uidata.needHidePanelList.Add(PanelType.JoinMatchPanel);
			if (TSingletonM<Main>.GetInstance().CurGameState == GameState.OceanGame)
			{
				EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MapPanel, uidata);
			}
			else
			{
				EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.MainPanel, uidata);
			}
		}

		private void OnClickStart()
		{
			EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AbName);
			int value = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(102).Value1;
			// The join request always uses type 1.
			this.m_joinMatchProxy.JoinMatchRequest(1);
		}

		private void NewPlayer_Callback()
		{
			EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", Common.Utils.GetAssetName(ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(100016).AudioName, AssetSuffixEnum.ogg), ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(100016).AbName);
			this.RefreshPlayer();
		}

		private void JoinMatch_Callback()
		{
			this.RefreshView(true);
			// JoinStart lets OnUpdate tick the countdown and makes RefreshJoinState show the join
			// marker.
			this.m_joinState = JoinMatchPanel.JoinState.JoinStart;
			// The remaining time is written at once, so the label does not wait for OnUpdate's
			// first one-second tick.
			this.m_timeText.text = this.m_joinMatchProxy.GetRemainingTime().ToString();
			this.RefreshPlayer();
			this.RefreshJoinState();
		}

		private void JoinMatchFinish_Callback()
		{
			this.m_joinState = JoinMatchPanel.JoinState.JoinFinish;
			this.RefreshJoinState();
		}

		private JoinMatchPanel.JoinState m_joinState;

		private float m_deltaTime;

		private Text m_timeText;

		private Text m_startText;

		private Text m_expendText;

		private Transform m_joinTrans;

		private Transform m_joinEndTrans;

		private Transform m_joinViewTrans;

		private Transform m_monsterViewTrans;

		private proxy.JoinMatchProxy m_joinMatchProxy;

		/// <summary>
		/// Holds the indices of slots that already have a model; Hide clears it together with
		/// m_playerObjList.
		/// </summary>
		private List<int> m_playerNumberList = new List<int>();

		private List<Text> m_playerNameList = new List<Text>();

		private List<GameObject> m_playerObjList = new List<GameObject>();

		private List<Transform> m_playerTransList = new List<Transform>();

		private enum JoinState
		{
			/// <summary>
			/// Nont means no join is in progress: the timer is idle and both join markers are
			/// hidden.
			/// </summary>
			Nont,
			JoinStart,
			JoinFinish
		}
	}
}
