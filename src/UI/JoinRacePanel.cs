/*
 * Runs the race-matching panel, which has a map view with start and back buttons and a join view
 * with four player slots. Start, by click or TV key, sends one join request through
 * JoinMatchProxy, and the static isSend flag guards it. Dispatcher events then drive the panel:
 * JoinMatch animates a star and switches to the join view, NewPlayer refills the slots, and
 * JoinMatchFinish shows the end state. While a join is running, OnUpdate refreshes the countdown
 * about once a second. The scene decides the layout, the music, the match type and whether the
 * countdown shows as seconds or a progress bar.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using proxy;
using ExcelParser;
using ResourceLoader;
using Common;
using Core;
using COMMON;

namespace UI
{
	public class JoinRacePanel : UIBase
	{
	    /// <summary>
	    /// Slot indices that already have a spawned model, so RefreshPlayer loads each slot's model
	    /// at most once until Hide clears this list.
	    /// </summary>
	    List<int> m_playerNumberList = new List<int>();
	    List<Text> m_playerNameList = new List<Text>();
	    /// <summary>
	    /// Models handed back by PlayerSkinManager callbacks; Hide destroys them all and empties
	    /// the list.
	    /// </summary>
	    List<GameObject> m_playerObjList = new List<GameObject>();

        /// <summary>
        /// Adds up frame time so OnUpdate refreshes the countdown text about once per second rather
        /// than every frame.
        /// </summary>
        float m_deltaTime;
	    /// <summary>
	    /// Slot roots player_1 to player_4, added in Init in the same order as m_playerNameList, so
	    /// index i means the same slot in both lists.
	    /// </summary>
	    List<Transform> m_playerTransList = new List<Transform>(); //显示角色 

        /// <summary>
        /// Nont means no join is in progress, and OnUpdate does nothing then. It becomes JoinStart
        /// after the star animation lands and JoinFinish on the finish event.
        /// </summary>
        JoinState m_joinState;

	    Text m_timeText;

	    Transform m_joinTrans;
	    Transform m_joinEndTrans;

	    Transform m_joinViewTrans;
	    Transform m_mapViewTrans;
	    Transform m_startBtnTrans;
	    JoinMatchProxy m_joinMatchProxy;

	    Text m_startText;
	    Text m_expendText;

	    Transform effectStar;


        /// <summary>
        /// Found only for the Ocean003 and Ocean004 layouts and null in other scenes; every use
        /// sits behind a check for Ocean003 or later.
        /// </summary>
        Image m_progress;
        Transform m_jiazai;

        /// <summary>
        /// Star cost shown on the start button as "X" + cost, read once in Init from game config
        /// entry 110.
        /// </summary>
        int cost = 0;

		/// <summary>
		/// Static, so every instance shares it. It is true once a join request is sent: it blocks a
		/// second start, makes the reconnect handler resend, and stops ShowBg's delayed looping.
		/// Show and Hide reset it.
		/// </summary>
		public static bool isSend = false;

		AudioSource m_audioSource;
		bool isOceanLandBoss;

        /// <summary>
        /// Highest percentage already animated; UpdateText only tweens forward past it. It is set
        /// to 0 in Init and not in Show.
        /// </summary>
        float lastRate = 0;

        public JoinRacePanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
			AssetBundleName = "maps_tropic01_ui_joinracepanel";
            HideNeedDestory = false;
			AssetName = "JoinRacePanel.prefab";
        }

        public override void Init(GameObject go)
        {
            base.Init(go);
            isOceanLandBoss = true;
            // Ocean003 and Ocean004 share the Join2 root but use differently named children
            // (progress/progress2, join/join2, boss_ui_jiazai/boss_ui_jiazai2). Other scenes use
            // the Join root, which has no progress bar.
            if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean003)
            {                
                m_joinViewTrans = Transform.Find("Join2");
                m_progress = m_joinViewTrans.Find("progress").GetComponent<Image>();
                m_jiazai = m_joinViewTrans.Find("boss_ui_jiazai");
                m_joinTrans = m_joinViewTrans.Find("join");
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean004)
            {
                m_joinViewTrans = Transform.Find("Join2");
                m_progress = m_joinViewTrans.Find("progress2").GetComponent<Image>();
                m_jiazai = m_joinViewTrans.Find("boss_ui_jiazai2");
                m_joinTrans = m_joinViewTrans.Find("join2");
            }
            else
            {
                m_joinViewTrans = Transform.Find("Join");
                m_joinTrans = m_joinViewTrans.Find("join");
            }
            m_mapViewTrans = Transform.Find("Map");
		    Transform playerTrans = m_joinViewTrans.Find("player");
		    Transform bossAniTrans = m_mapViewTrans.Find("Boss001");

		    m_joinEndTrans = m_joinViewTrans.Find("join_end");

		    m_timeText = m_joinTrans.Find("time").GetComponent<Text>();
            m_startText = m_mapViewTrans.Find("StartBg/Text").GetComponent<Text>();
            m_expendText = m_mapViewTrans.Find("start_btn/expend").GetComponent<Text>();


            m_startBtnTrans = Transform.Find("Map/start_btn");

		    effectStar = Transform.Find("Map/effectStar");

            cost = DataMgrBase<OceanGameConfigMgr>.instance.GetDataById(110).IntValue;

            m_audioSource = SoundManager.GetInstance().m_defaultEffectSource;
            lastRate = 0;

            // Exactly four slots are wired here, and RefreshPlayer iterates m_playerNameList, so
            // this loop sets the slot count for the whole panel.
            for (int i = 0; i < 4; i++)
            {
                Transform tempTrans = playerTrans.Find("player_" + (i + 1));
                m_playerTransList.Add(tempTrans);
                m_playerNameList.Add(tempTrans.Find("name").GetComponent<Text>());
            }

		    SetChildClick("Map/back_btn", OnClickBack);
			SetChildClick("Map/start_btn", OnClickStart);

		    // Cached once; Show calls RefreshView and RefreshJoinState only when this lookup
		    // returned a proxy.
		    m_joinMatchProxy = ProxyManager.GetInstance().GetProxyByType<JoinMatchProxy>();
        }

        public override void AddNotify()
        {
            // RemoveNotify removes the same five listeners, so the two lists must stay matched or
            // a callback would outlive the panel's notify period.
            base.AddNotify();
            EventDispatcher.AddEventListener("JoinMatchEventType.JoinMatch", JoinMatch_Callback);
            EventDispatcher.AddEventListener("JoinMatchEventType.NewPlayer", NewPlayer_Callback);
            EventDispatcher.AddEventListener("JoinMatchEventType.JoinMatchFinish", JoinMatchFinish_Callback);
			EventDispatcher.AddEventListener("NetWorkEventType.ReConnectGameServerSuccess",OnReConnectGameServerSuccess);
			EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener("JoinMatchEventType.JoinMatch", JoinMatch_Callback);
            EventDispatcher.RemoveEventListener("JoinMatchEventType.NewPlayer", NewPlayer_Callback);
            EventDispatcher.RemoveEventListener("JoinMatchEventType.JoinMatchFinish", JoinMatchFinish_Callback);
			EventDispatcher.RemoveEventListener("NetWorkEventType.ReConnectGameServerSuccess",OnReConnectGameServerSuccess);
			EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }
			

        private void TvInputKeyUp(int keyCode)
        {
			// Remote input is ignored unless the UI manager names this panel as the one that
			// should receive it.
			if (UIManager.GetInstance().TvNeedTopPanel != PanelType.JoinRacePanel)
                return;
            // Either of two key codes acts as start. Key code 4 acts as back, but only while the
            // map view is active, so it does nothing once the join view is up.
            if (keyCode == 23 || keyCode == 66)
            {
                OnClickStart();
            }
            else if (keyCode == 4)
            {
                if (m_mapViewTrans.gameObject.activeSelf)
                {
                    OnClickBack();
                }
            }
        }

        public override void OnUpdate(float deltaTime)
        {
            if (m_joinState == JoinState.Nont)
                return;

            // At 60 frames per second deltaTime is about 0.0167, so about 60 frames pass before
            // the sum reaches 1. The sum is then set to 0 instead of reduced by 1, so the leftover
            // fraction is dropped and each interval runs slightly over a second.
            m_deltaTime += deltaTime;
            if (m_deltaTime < 1)
                return;

            m_deltaTime = 0;

            UpdateText();
        }

	    void OnReConnectGameServerSuccess()
	    {
		    // Re-send the join request only if one was sent before the connection dropped; the
		    // scene picks the same match type OnClickStart would.
		    if(isSend)
		    {
			    ProxyManager.GetInstance().GetProxyByType<ParentCenterProxy>().CanOpenAntiPanel = false;
                if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean001)
                {
                    m_joinMatchProxy.JoinMatchRequest(2);
                }
                else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean002)
                {
                    m_joinMatchProxy.JoinMatchRequest(3);
                }
                else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean004)
                {
                    m_joinMatchProxy.JoinMatchRequest(5);
                }
                else
                {
                    // OnClickStart sends nothing for scenes outside Ocean001 to Ocean004, but this
                    // fallback sends type 4 for any scene not matched above.
                    m_joinMatchProxy.JoinMatchRequest(4);
                }
		    }
	    }

        /// <summary>
        /// Starts the scene's music and reveals its themed map background. Ocean003 and Ocean004
        /// also reveal their join-view progress pieces and play a UI sound at once. After 2000 ms
        /// they play an effect sound, and after 3000 ms they set the default effect source to loop.
        /// </summary>
        void ShowBg() {
            if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean001)
            {
                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(150003);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", groupData.AudioName + ".ogg", groupData.AbName);

                Transform.Find("Map/hdydh_zhuti01").gameObject.SetActive(true);
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean002)
            {
                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(150020);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", groupData.AudioName + ".ogg", groupData.AbName);

                Transform.Find("Map/hdydh_zhuti02").gameObject.SetActive(true);
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean003)
            {
                m_joinViewTrans.Find("Image").gameObject.SetActive(true);
                m_joinViewTrans.Find("progressbg").gameObject.SetActive(true);
                m_joinViewTrans.Find("progress").gameObject.SetActive(true);
                m_joinViewTrans.Find("join").gameObject.SetActive(true);
                m_joinViewTrans.Find("boss_ui_jiazai").gameObject.SetActive(true);

                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(160011);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", groupData.AudioName + ".ogg", groupData.AbName);
                Transform.Find("Map/hdydh_zhuti03").gameObject.SetActive(true);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160002).AudioName.GetAssetName(AssetSuffixEnum.ogg),
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160002).AbName);

				TimerHeap.AddTimer(2000, 0, () =>
                {
                    // The panel may be destroyed before the timer fires; when Transform is null
                    // the sound is skipped.
                    if (Transform != null)
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound",
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160003).AudioName.GetAssetName(AssetSuffixEnum.ogg), 
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160003).AbName);
                });

				TimerHeap.AddTimer(3000, 0, () =>
                {
					// Looping is turned on only if the panel is still shown and no join has been
					// sent. Hide and RefreshView(true) turn it off again.
					if (Transform != null && GetActiveSelf() && !isSend)
						m_audioSource.loop = true;
                });
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean004)
            {
                m_joinViewTrans.Find("Image2").gameObject.SetActive(true);
                m_joinViewTrans.Find("progressbg2").gameObject.SetActive(true);
                m_joinViewTrans.Find("progress2").gameObject.SetActive(true);
                m_joinViewTrans.Find("join2").gameObject.SetActive(true);
                m_joinViewTrans.Find("boss_ui_jiazai2").gameObject.SetActive(true);

                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(165001);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", groupData.AudioName + ".ogg", groupData.AbName);

                Transform.Find("Map/hdydh_zhuti04").gameObject.SetActive(true);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound",
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160002).AudioName.GetAssetName(AssetSuffixEnum.ogg),
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160002).AbName);

				TimerHeap.AddTimer(2000, 0, () =>
                {
                    if (Transform != null)
                        EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound",
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160003).AudioName.GetAssetName(AssetSuffixEnum.ogg), 
                    ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(160003).AbName);
                });

				TimerHeap.AddTimer(3000, 0, () =>
                {
					if (Transform != null && GetActiveSelf() && !isSend)
						m_audioSource.loop = true;
                });
            }
        }


		public override void Show (UIData data, System.Action showCallback)
		{
			base.Show (data, showCallback);
			// When data.data is non-null, its first element must be a bool, or this cast throws.
			if (data.data != null)
				isOceanLandBoss = (bool)data.data [0];
			
			ShowBg ();

			// Fog stays off while the panel is up during the ocean game; Hide and OnClickBack turn
			// it back on.
			if (Main.GetInstance ().CurGameState == GameState.OceanGame)
			{
				RenderSettings.fog = false;
			}

			isSend = false;

			// Hides every slot's status markers so no state from the previous match shows before
			// RefreshPlayer runs.
			for (int i = 0; i < m_playerTransList.Count; i++)
			{
				Transform tempTrans = m_playerTransList[i];
				Transform waitTrans = tempTrans.Find("matching_wait");
				Transform readyTrans = tempTrans.Find("matching_ready");
				Transform admissionTrans = tempTrans.Find("matching_admission");

				waitTrans.gameObject.SetActive(false);
				readyTrans.gameObject.SetActive(false);
				admissionTrans.gameObject.SetActive(false);
			}

			m_deltaTime = 0;
			// Back to idle so OnUpdate stays quiet until a join starts. RefreshView with no
			// argument then shows the map view and hides the join view.
			m_joinState = JoinState.Nont;
			for (int i = 0; i < m_playerNameList.Count; i++)
			{
				m_playerNameList[i].text = string.Empty;
			}
			if (m_joinMatchProxy != null)
			{
				RefreshView();
				RefreshJoinState();
			}

			// Shows the role's current star count beside the start button; the cost label follows.
			m_startText.text = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData().star.ToString();
			m_expendText.text = "X" + cost;

			// 引导添加按钮事件
			OnHandleGuideEvent();
		}

	    public override void Hide()
		{
			base.Hide();
			isSend = false;

			// Stops the intro sound and the looping that ShowBg may have turned on, so it does not
			// keep playing after the panel closes.
			EventDispatcher.TriggerEvent ("SettingEvent.StopEffectSound");
			m_audioSource.loop = false;

			if (Main.GetInstance ().CurGameState == GameState.OceanGame)
			{
				RenderSettings.fog = true;
			}
	        // Only models whose load callbacks have already run are in this list. Clearing
	        // m_playerNumberList afterwards lets the next match spawn models for every slot again.
	        for (int i = 0; i < m_playerObjList.Count; i++)
	        {
                Object.Destroy(m_playerObjList[i]);
            }
	        m_playerObjList.Clear();
			m_playerNumberList.Clear ();
		}

	    void RefreshView(bool isJoin = false)
        {
            if (isJoin)
            {
                EventDispatcher.TriggerEvent("SettingEvent.StopEffectSound");
                m_audioSource.loop = false;
                EventDispatcher.TriggerEvent<string ,string>("SettingEvent.PlaySpeakSound" ,TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(298000) ,CommonVoiceParse.GetVoiceAbNameByID(298000));
            }

            m_joinViewTrans.gameObject.SetActive(isJoin);
            m_mapViewTrans.gameObject.SetActive(!isJoin);
        }

	    void RefreshPlayer()
	    {
		    List<MatchPlayerInfo> playerList = m_joinMatchProxy.GetMatchPlayerList();

		    // Slots come in pairs, so the local player's group is its index divided by 2: index 3
		    // gives group 1, which covers slots 2 and 3. If the role is not in the list, the value
		    // stays -1 and no slot is refreshed in Ocean003 or later.
		    int playerRaceId = -1;
		    RoleDataProxy proxy = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>();
		    for (int i = 0; i < playerList.Count; i++)
		    {
			    if (proxy.GetCurRoleDataID() == playerList[i].GetSurface().RoleId)
			    {
				    playerRaceId = i/2;
			    }
		    }

	        for (int i = 0; i < m_playerNameList.Count; i++)
	        {
                // From Ocean003 on, only the local player's pair of slots is activated and
                // refreshed. The >= test relies on the declaration order of GameSceneType.
                if (CustomScenesManager.GetInstance().CurGameScene >= GameSceneType.Ocean003 && playerRaceId != (i / 2))
                    continue;

                Transform tempTrans = m_playerTransList[i];
                tempTrans.gameObject.SetActive(true);
	            Transform waitTrans = tempTrans.Find("matching_wait");
                Transform readyTrans = tempTrans.Find("matching_ready");
	            Transform admissionTrans = tempTrans.Find("matching_admission");

	            m_playerNameList[i].text = string.Empty;
	            // Slots beyond the current player count show the ready marker with an empty name
	            // instead of a player.
	            if (i < playerList.Count)
	            {
	                waitTrans.gameObject.SetActive(true);
                    readyTrans.gameObject.SetActive(false);

		            bool isLegal;
		            // The shown name is the filtered text; the legality flag is not read
		            // afterwards.
		            string tempName = FilterHelper.GetInstance().Filter(playerList[i].GetName(), out isLegal);

	                m_playerNameList[i].text = tempName;

	                if (proxy.GetCurRoleDataID() == playerList[i].GetSurface().RoleId)
	                {
	                    // The local player's name is tinted (246/255, 1, 0); every other name is
	                    // white.
	                    m_playerNameList[i].color = new Color(246f / 255f, 1.0f, 0f, 1.0f);
	                }
	                else
	                {
	                    m_playerNameList[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	                }
					// The index is recorded before the async model load starts, so a NewPlayer
					// event that arrives mid-load does not spawn a second model for the same slot.
					if(!m_playerNumberList.Contains(i))
					{
						m_playerNumberList.Add (i);
						Surface surface = playerList [i].GetSurface ();
						PlayerSkinManager.InstanceRoleModel (surface, (obj) => {
							m_playerObjList.Add (obj);

							// The admission marker appears only once the model has loaded.
							// tempTrans and admissionTrans are declared inside the loop, so each
							// callback captures its own slot.
							admissionTrans.gameObject.SetActive (true);

							Transform modelTrans = obj.transform;
							// Layer 5 is Unity's built-in UI layer. The model is then parented
							// under its slot, scaled by 450, turned 180 degrees about Y and offset
							// to sit in the slot.
							modelTrans.gameObject.layer = 5;
							modelTrans.SetParent (tempTrans);
							modelTrans.localScale = Vector3.one * 450;
							modelTrans.localEulerAngles = Vector3.up * 180;
							modelTrans.localPosition = new Vector3 (0, -265, -100);
						}, null, MecanimBehaviour.AnimationKey.Idle, true);
					}
	            }
	            else
	            {
	                readyTrans.gameObject.SetActive(true);
	            }
	        }
	    }

        /// <summary>
        /// JoinStart shows join and hides join_end, JoinFinish does the reverse, and idle only
        /// hides join_end. On finish from Ocean003 on, the bar fills to 1 and the loader moves to x
        /// 390 over one second.
        /// </summary>
        void RefreshJoinState()
        {
            if (m_joinState == JoinState.JoinStart)
            {
                m_joinTrans.gameObject.SetActive(true);
                m_joinEndTrans.gameObject.SetActive(false);
            }
            else if (m_joinState == JoinState.JoinFinish)
            {
                m_joinTrans.gameObject.SetActive(false);
                m_joinEndTrans.gameObject.SetActive(true);

                if (CustomScenesManager.GetInstance().CurGameScene >= GameSceneType.Ocean003)
                {
                    m_progress.DOFillAmount(1, 1).SetEase(Ease.Linear);
                    m_jiazai.DOLocalMoveX(390, 1).SetEase(Ease.Linear);
                }
            }
            else
            {
                m_joinEndTrans.gameObject.SetActive(false);
            }
        }
			
	    /// <summary>
	    /// Leaves matching. It plays a click sound, shows the ocean camera, destroys this panel
	    /// through the dispatcher, restores fog, opens OceanPanel and restarts the current map's
	    /// music from MapMgr.
	    /// </summary>
	    void OnClickBack()
        {
            var bgm = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", bgm.AudioName + ".ogg", bgm.AbName);

            OceanWorldManager.GetInstance().ShowOceanCamera(true);
            EventDispatcher.TriggerEvent("DestoryUIPanel", PanelType.JoinRacePanel);
            RenderSettings.fog = true;
            EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.OceanPanel, new UIData());

            int mapId = OceanWorldManager.GetInstance().MapId;
            string audioName = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(mapId).BackGroudMusic.GetAssetName(AssetSuffixEnum.ogg);
            string abName = ExcelParser.DataMgrBase<MapMgr>.instance.GetDataById(mapId).BGMAbname;
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayMusic", audioName, abName);
        }

		void OnClickStart()
        {
			// isSend is set before anything else, so repeated clicks or key presses send at most
			// one request per Show. In a scene other than the four below no request goes out, but
			// isSend stays true until Show or Hide.
			if (isSend)
				return;
			isSend = true;

			// 游戏引导-隐藏点击提示
			OnHandleGuideEventOver();

			ProxyManager.GetInstance().GetProxyByType<ParentCenterProxy>().CanOpenAntiPanel = false;
            if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean001)
            {
                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", groupData.AudioName + ".ogg", groupData.AbName);

                m_joinMatchProxy.JoinMatchRequest(2);
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean002)
            {
                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", groupData.AudioName + ".ogg", groupData.AbName);

                m_joinMatchProxy.JoinMatchRequest(3);
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean003)
            {
                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(160014);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", groupData.AudioName.GetAssetName(AssetSuffixEnum.ogg), groupData.AbName);

                m_joinMatchProxy.JoinMatchRequest(4);
            }
            else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Ocean004)
            {
                var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", groupData.AudioName + ".ogg", groupData.AbName);

                m_joinMatchProxy.JoinMatchRequest(5);
            }
        }

	    void NewPlayer_Callback()
        {
            // Each arrival plays a sound and redraws all slots. RefreshPlayer only loads models
            // for slots not yet in m_playerNumberList.
            var groupData = DataMgrBase<AudioFilesMgr>.instance.GetDataById(100016);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", groupData.AudioName + ".ogg", groupData.AbName);

            RefreshPlayer();
        }

	    void JoinMatch_Callback()
	    {
		    // The star effect flies from the star counter to the start button's image over one
		    // second with OutQuad easing. The panel switches to the join view only when it lands,
		    // and it sets JoinStart before RefreshJoinState reads it.
		    effectStar.gameObject.SetActive(true);
		    effectStar.transform.position = m_mapViewTrans.Find("StartBg/Image").position;
            var effectStarTween = effectStar.DOMove(m_startBtnTrans.Find("Image").position, 1f).SetEase(Ease.OutQuad);
		    effectStarTween.onComplete = () => { RefreshView(true);
                                                 m_joinState = JoinState.JoinStart;
                                                 UpdateText();
                                                 RefreshPlayer();
		                                         RefreshJoinState();};
	    }

        void JoinMatchFinish_Callback()
        {
            m_joinState = JoinState.JoinFinish;
            RefreshJoinState();
        }

        void UpdateText()
        {
            float timer = m_joinMatchProxy.GetRemainingTime();
            // Zero or less blanks the label. From Ocean003 on, a remaining time of 10 seconds
            // counts as an empty bar and 0 as a full one.
            if (timer <= 0)
            {
                m_timeText.text = string.Empty;
            }
            else    // 海岛winder1 海岛winder2 独立读条
            {
                if (CustomScenesManager.GetInstance().CurGameScene >= GameSceneType.Ocean003)
                {
                    // Example: a timer of 7.5 gives percent 25, the label "25%" and a fill of
                    // 0.25.
                    float percent = 100 - 100 * timer / 10f;
                    m_timeText.text = (int)percent + "%";
                    if (percent > lastRate)
                    {
                        m_progress.DOFillAmount(percent / 100, 1).SetEase(Ease.Linear);
                        // The cast happens before the multiply, so the math is integer: 25 * 1090
                        // / 100 - 690 = 272 - 690 = -418. 0% gives -690 and 100% gives 400.
                        int movepos = (int)percent * 1090 / 100 - 690;
                        m_jiazai.DOLocalMoveX(movepos, 1).SetEase(Ease.Linear);
                        lastRate = percent;
                    }                        
                }
                else
                {
                    // Other scenes show whole seconds, so 4.6 is shown as "5".
                    m_timeText.text = Mathf.RoundToInt(timer).ToString();
                }
            }
        }

        //游戏引导-点击提示
        public void OnHandleGuideEvent()
        {
            // The finger shows only while the panel is active, the whole guide is unfinished, and
            // the click-match step is pending or saved as finished.
            if (!GetActiveSelf())
                return;
            GuideContentProxy proxy = ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>();

            if (proxy.IsFinishGuide())
                return;

            if (proxy.IsNeedEnterGuideFlow(GuideEventType.GUIDE_RACE_CLICK_MATCH) || proxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_RACE_CLICK_MATCH))
            {
                TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>("GuideMapFinger".GetAssetName(AssetSuffixEnum.prefab), "maps_tropic01_ui_guidemapfinger", (prefab) =>
                {
                    // If the load fails, no finger appears and nothing else changes.
                    if (prefab == null)
                        return;

                    GameObject guidePref = GameObject.Instantiate(prefab);

                    // Named after the guide step so OnHandleGuideEventOver can find it under the
                    // start button by that name.
                    guidePref.name = GuideEventType.GUIDE_RACE_CLICK_MATCH.ToString();

                    guidePref.transform.SetParent(m_startBtnTrans, false);
                    guidePref.transform.localPosition = Vector3.zero;

                    guidePref.gameObject.SetActive(true);
                });
            }
        }

        private void OnHandleGuideEventOver()
        {
            GuideContentProxy proxy = ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>();

            if (proxy.IsFinishGuide())
                return;

            // Reports the step finished and hides the finger only when the step is saved as
            // finished. A finger shown for a step that merely needs entering stays visible here.
            if (proxy.IsSaveFinishGuideFlow(GuideEventType.GUIDE_RACE_CLICK_MATCH))
            {
                EventDispatcher.TriggerEvent("GuideContentProxy.MsgFinishGuideStep", GuideEventType.GUIDE_RACE_CLICK_MATCH);
                Transform tran = m_startBtnTrans.Find(GuideEventType.GUIDE_RACE_CLICK_MATCH.ToString());
                if(tran!=null)
                    tran.gameObject.SetActive(false);
            }
           
        }

	    /// <summary>
	    /// Nont is the idle state; the flow moves from it to JoinStart when the star lands and to
	    /// JoinFinish on the finish event.
	    /// </summary>
	    enum JoinState
	    {
	        Nont,
	        JoinStart,
	        JoinFinish
	    }
    }
}
