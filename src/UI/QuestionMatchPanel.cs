/*
 * Drives the interface of a four-player quiz battle against a boss: it listens for match events,
 * switches among four child views, and passes sound, camera, card, player, boss and effect work to
 * the match manager's controllers. Begin_Callback is the entry point; it spawns players from the
 * proxy's list and replays the current server state through the matching handler. While answering
 * is open, OnUpdate turns clicks into card answer requests, and answers move player indices from a
 * waiting list to an ordered list that is drawn as markers above the players. Show must run
 * Initialize before any click handling or screen-point conversion, because both need the scene
 * camera it finds.
 */
using DG.Tweening;
using Common;
using Core;
using System;
using System.Collections.Generic;
using ExcelParser;
using proxy;
using QUESTION;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using static MecanimBehaviour;

namespace UI
{
	public class QuestionMatchPanel : UIBase
	{
		
		#region Member Variable - Private

		/// <summary>
		/// Order matters: Init builds the start, normal, topic and result panels from positions 0
		/// to 3 of the views found under these names, so "Question" becomes the topic panel.
		/// </summary>
		private readonly string[] m_viewNameArray = {"Start", "Normal", "Question", "Result" };

		/// <summary>
		/// Current question id, set by Begin_Callback and Question_Callback; it selects the topic
		/// shown, the card sprites and the skill each player releases.
		/// </summary>
		private int m_topicId = default (int);
		/// <summary>
		/// Count of answers revealed this round; StartAnswer_Callback resets it to 0, and
		/// RefreshWarning shows the warning only when it reaches exactly 4.
		/// </summary>
		private int m_answerNumber = default (int);

		/// <summary>
		/// -1 means not yet measured; RefreshAnswerOrder caches player 1's screen y once, so every
		/// answer marker sits on that one row.
		/// </summary>
		private float m_targetPlayerY = -1f;

		/// <summary>
		/// Becomes true only when the one-second tween after "start_battle" completes, and every
		/// PlayCameraAnimator call clears it; while false, Answer_Callback updates the lists but
		/// leaves the layout to that tween's callback.
		/// </summary>
		private bool m_isBattleState = default (bool);
		/// <summary>
		/// Gates OnUpdate: set by StartAnswer_Callback and cleared when "start_battle" plays, so
		/// clicks are read only while answering is open.
		/// </summary>
		private bool m_isStartAnswer = default (bool);

		/// <summary>
		/// Last camera animation requested; Answer_Callback and Result_Callback compare it with
		/// "start_battle" so that animation is not started twice.
		/// </summary>
		private string m_cameraAnimatorName = string.Empty;

		public QuestionMatchStartPanel m_startPanel = null;

		public QuestionMatchTopicPanel  m_topicPanel = null;

		public QuestionMatchNormalPanel m_normalPanel = null;

		public QuestionMatchResultPanel m_resultPanel = null;

		/// <summary>
		/// m_camera is the scene camera found by Initialize, used for raycasts and for
		/// world-to-screen conversion; m_worldCamera is the canvas camera used for the screen-to-UI
		/// step.
		/// </summary>
		private Ray m_ray;
		private Camera m_camera;
		private RaycastHit m_hit;
		private Camera m_worldCamera;
		
		private AudioSource m_audioSource = null;

		private RectTransform m_rectTrans = null;

		private Transform m_commendedTrans = null;

		private QuestionMatchProxy m_proxy = default (QuestionMatchProxy);

		/// <summary>
		/// Null until Begin_Callback fills it from the proxy, so GeneratePlayerIcon can be used
		/// only after that.
		/// </summary>
		private List<MatchPlayerInfo> m_matchPlayerList = null;

		/// <summary>
		/// Player indices still to answer, and player indices in the order they answered. Example:
		/// after players 2 then 0 answer, the wait list is [1,3] and the order list is [2,0].
		/// </summary>
		private List<int> m_orderWaitList = new List<int>(); 
		private List<int> m_orderNumberList = new List<int>();

		private List<GameObject> m_viewObjList = new List<GameObject>();

		/// <summary>
		/// Marker slots number_1 to number_4; a slot index is a display position and not a player
		/// index, and each slot has a waiting marker and a numbered marker.
		/// </summary>
		private List<Transform> m_answerWaitList = new List<Transform>();
		private List<Transform> m_answerNumberList = new List<Transform>();

		private RectTransform m_damageRootTran = null;

		/// <summary>
		/// Filled in Init in the order Red, Yellow, Blue, Green and indexed by the answering
		/// player's id, so that order ties each color to a player.
		/// </summary>
		private List<TextMeshProUGUI> m_damageTextList = new List<TextMeshProUGUI>();

		#endregion

		#region Construction And Destruction

		public QuestionMatchPanel()
		{
			this.LayerType = UILayerType.Normal;
			this.PanelShowType = UIShowType.Normal;
			this.AssetBundleName = "maps_tropic01_ui_questionmatchpanel";
			this.AssetName = "QuestionMatchPanel.prefab";
			this.HideNeedDestory = true;
		}

		#endregion

		#region Override

		public override void Init(GameObject go)
		{
			base.Init(go);

			// Clearing first stops the lists from gaining duplicate entries if Init runs more than
			// once on this instance.
			m_viewObjList.Clear ();
			m_orderWaitList.Clear ();
			m_answerWaitList.Clear ();
			m_orderNumberList.Clear ();
			m_answerNumberList.Clear ();

			m_proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy> ();

			// Missing views are skipped, and that would shift the fixed indices 0 to 3 used below,
			// so the prefab is expected to contain all four.
			for (int i = 0; i < m_viewNameArray.Length; i++) 
			{
				Transform viewTransform = this.Transform.Find (m_viewNameArray [i]);
				if (viewTransform) 
				{
					m_viewObjList.Add (viewTransform.gameObject);
				}
			}

			this.m_commendedTrans = Transform.Find ("Commended");
			Transform waitTrans = this.Transform.Find ("Normal/answer_wait");
			Transform numberTrans = this.Transform.Find ("Normal/answer_number");

			m_startPanel = new QuestionMatchStartPanel(m_viewObjList[0], this);

			m_normalPanel = new QuestionMatchNormalPanel(m_viewObjList[1], this);

			m_topicPanel = new QuestionMatchTopicPanel(m_viewObjList[2], this);

			m_resultPanel = new QuestionMatchResultPanel(m_viewObjList[3], this);

			// Builds four marker slots, one per player, matching the four answers counted by
			// RefreshWarning.
			for (int i = 0; i < 4; i++) {
				string numberStr = "number_" + (i + 1);

				m_answerWaitList.Add(waitTrans.Find(numberStr));

				m_answerNumberList.Add(numberTrans.Find(numberStr));
			}

			m_damageRootTran = this.Transform.Find("Normal/Damage").GetComponent<RectTransform>();

			m_damageTextList.Add(this.Transform.Find("Normal/Damage/Red").GetComponent<TextMeshProUGUI>());

			m_damageTextList.Add(this.Transform.Find("Normal/Damage/Yellow").GetComponent<TextMeshProUGUI>());

			m_damageTextList.Add(this.Transform.Find("Normal/Damage/Blue").GetComponent<TextMeshProUGUI>());

			m_damageTextList.Add(this.Transform.Find("Normal/Damage/Green").GetComponent<TextMeshProUGUI>());

			this.SetChildClick("Commended", this.OnClickCommended);

			m_audioSource = this.Transform.GetComponent<AudioSource>();

			// The canvas camera is kept so GetPlayerScreenPoint can map screen points into the
			// canvas RectTransform stored next.
			this.m_worldCamera = TSingletonM<UIManager>.GetInstance().Canvas.worldCamera;

			this.m_rectTrans = TSingletonM<UIManager>.GetInstance().Canvas.GetComponent<RectTransform>();

		}

		public override void AddNotify()
		{
			base.AddNotify();

			// Each name and type argument must match the one used in RemoveNotify, or the handler
			// stays registered after the panel is removed.
			EventDispatcher.AddEventListener("QuestionMatchEventsType.Begin", this.Begin_Callback);
			EventDispatcher.AddEventListener("QuestionMatchEventsType.Result", this.Result_Callback);
			EventDispatcher.AddEventListener<int>("QuestionMatchEventsType.Answer", this.Answer_Callback);
			EventDispatcher.AddEventListener("QuestionMatchEventsType.BossAngry", this.BossAngry_Callback);
			EventDispatcher.AddEventListener<int>("QuestionMatchEventsType.Question", this.Question_Callback);
			EventDispatcher.AddEventListener("QuestionMatchEventsType.StartAnswer", this.StartAnswer_Callback);
			EventDispatcher.AddEventListener<ShowAnswer>("QuestionMatchEventsType.PlayerAnswer", this.PlayerAnswer_Callback);
		}

		public override void RemoveNotify()
		{
			base.RemoveNotify();

			// Mirrors AddNotify one for one, so no handler fires on a panel that has been torn
			// down.
			EventDispatcher.RemoveEventListener("QuestionMatchEventsType.Begin", this.Begin_Callback);
			EventDispatcher.RemoveEventListener("QuestionMatchEventsType.Result", this.Result_Callback);
			EventDispatcher.RemoveEventListener<int>("QuestionMatchEventsType.Answer", this.Answer_Callback);
			EventDispatcher.RemoveEventListener("QuestionMatchEventsType.BossAngry", this.BossAngry_Callback);
			EventDispatcher.RemoveEventListener<int>("QuestionMatchEventsType.Question", this.Question_Callback);
			EventDispatcher.RemoveEventListener("QuestionMatchEventsType.StartAnswer", this.StartAnswer_Callback);
			EventDispatcher.RemoveEventListener<ShowAnswer>("QuestionMatchEventsType.PlayerAnswer", this.PlayerAnswer_Callback);
		}

		public override void OnUpdate(float deltaTime)
		{
			// Outside the answering phase the topic panel is not updated and clicks are ignored.
			if (!m_isStartAnswer) 
			{
				return;
			}

			m_topicPanel.Update ();

			if(Input.GetMouseButtonDown(0))
			{
				// Uses the scene camera found by Initialize, not the UI camera, because the cards
				// are 3D objects.
				m_ray = m_camera.ScreenPointToRay (Input.mousePosition);

				// On a hit it plays the click sound, then a selection effect raised 0.1 units
				// above the hit object, then asks that object's QuestionMatchSelectCard to send
				// the answer.
				if (Physics.Raycast (m_ray, out m_hit))
				{

					EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlayUISound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, DataMgrBase<AudioFilesMgr>.instance.GetDataById(100001).AudioName + ".ogg");

					this.PlayEffect("card_sel0", m_hit.transform.position + Vector3.up * 0.1f);

					m_hit.transform.GetComponent<QuestionMatchSelectCard> ().AnswerRequest ();
				}
			}
		}

		public override void Hide()
		{
			base.Hide();
		}


		public override void Show(UIData data, Action showCallback)
		{
			
			base.Show(data, showCallback);

			// Initialize finds the scene camera by path, so the QuestionMatch scene object must
			// exist before the panel is shown.
			Initialize ();

			PlayBgMusic (100002);
		}

		#endregion


		public Transform GetTransform()
		{
			return Transform;
		}

		public void Initialize()
		{
			// GameObject.Find searches active objects only; the camera found at
			// QuestionMatch/CameraPoint/Camera is what OnUpdate and GetPlayerScreenPoint rely on.
			GameObject QuestionMatchGo = GameObject.Find("QuestionMatch");

			Transform questionMatchTransform = QuestionMatchGo.transform;

			Transform camePointTransform = questionMatchTransform.Find ("CameraPoint");

			Transform cameraTransform = camePointTransform.Find ("Camera");

			m_camera = cameraTransform.GetComponent<Camera> ();
		}

		private void OnClickCommended()
		{
			EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlayUISound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001).AudioName + ".ogg");

			// Fetches the proxy from ProxyManager again instead of using m_proxy, after the click
			// sound has been triggered.
			TSingleton<ProxyManager>.GetInstance().GetProxyByType<QuestionMatchProxy> ().CommendedRequest ();
		}

		public void RefrehView(QuestionStep step)
		{
			// All four views are hidden first, so after the switch only the views for the given
			// step are visible.
			m_startPanel.Hide ();
			m_topicPanel.Hide ();
			m_normalPanel.Hide ();
			m_resultPanel.Hide ();

			switch (step) {
			case QuestionStep.Q_FB_STATE_IDL:
				break;
			case QuestionStep.Q_FB_STATE_ENTER:

				// The arrival animation for the spawned players starts in the start panel's show
				// callback, with the effect manager's player effects.
				m_startPanel.Show (()=>{

					QuestionMatchMgr.GetInstance().GetPlayerController().PlayPlayerArriveAnimator(QuestionMatchMgr.GetInstance().GetEffectMgr().GetPlayerEffectList());
				});

				break;
			case QuestionStep.Q_FB_STATE_QUESTION:
				
				// The question step needs both the normal view and the topic card for m_topicId,
				// plus the "start_filp" camera move.
				m_normalPanel.Show ();

				m_topicPanel.Show (m_topicId);

				this.PlayCameraAnimator ("start_filp");

				break;
			case QuestionStep.Q_FB_STATE_ANSWER:

				m_normalPanel.Show ();

				break;
			case QuestionStep.Q_FB_STATE_SHOW:

				m_normalPanel.Show ();

				break;
			case QuestionStep.Q_FB_STATE_ENGRY:

				break;
			case QuestionStep.Q_FB_STATE_SETTLE:

				this.m_topicPanel.Hide ();

				this.m_normalPanel.Hide ();

				Settle settle = m_proxy.GetSettle ();

				var creatureKey = MecanimBehaviour.AnimationKey.Win;

				// Every player listed in the settlement loops the Win animation before the result
				// view appears and all effects stop.
				for (int i = 0; i < settle.Data.Count; i++) {

					this.PlayPlayerAnimator (settle.Data [i].Id, creatureKey, true);
				}
				
				m_resultPanel.Show ();

				QuestionMatchMgr.GetInstance ().GetEffectMgr ().StopAllEffect ();

				break;
			case QuestionStep.Q_FB_STATE_OVER:

				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Shows the normal view without the boss icon, then the award interface when isWin is true
		/// and the start interface otherwise.
		/// </summary>
		public void RefrehDetailsView(bool isWin)
		{
			m_normalPanel.Show ();

			m_normalPanel.ShowBossIcon (false);

			if (isWin == true) {
				
				m_normalPanel.ShowNormalAwardUI ();
			} else {
				
				m_normalPanel.ShowNormalStartUI ();
			}
		}

		public void PlayEffect(string effectName, Vector3 point)
		{	
			QuestionMatchMgr.GetInstance ().GetEffectMgr ().PlayEffect (effectName, point);
		}

		public void PlayerHalo()
		{
			int index = m_proxy.GetPlayerIndex ();

			Vector3 pos = this.GetPlayerPoint (index);

			// Keeps the local player's x and z but fixes the height at -8.45 for the halo effect.
			pos = new Vector3 (pos.x, -8.45f, pos.z);

			this.PlayEffect ("player_halo", pos);
		}
		/// <summary>
		/// 卡牌动画
		/// </summary>
		public void PlayCardAnimation(string animatorName)
		{
			QuestionMatchMgr.GetInstance ().GetCardController().PlayCardAnimation (animatorName);
		}
		/// <summary>
		/// boss出现 卡牌动画结束 摄像机振动
		/// </summary>
		public void PlayBossCardAnimator()
		{	
			// The shake and the effect at the origin happen only when the proxy reports the boss
			// as angry; the shake lasts 0.5 s after a 1.7 s delay, and the effect plays in its
			// callback.
			if (m_proxy.IsBossAngry ()) {
				
				this.PlayCameraDelayedShake (0.5f, 1.7f, () => {
					PlayEffect("boss_shake0", Vector3.zero);
				});
			}
		}
		/// <summary>
		/// 玩家动画
		/// </summary>
		public void PlayPlayerAnimator(int index, AnimationKey animationKey, bool isLoop = false, Action callbackFun = null)
		{
			QuestionMatchMgr.GetInstance ().GetPlayerController ().PlayPlayerAnimator (index, animationKey, isLoop, callbackFun);
		}

		public void PlayCameraShake(float duration = 0.5f)
		{
			QuestionMatchMgr.GetInstance ().GetCameraController ().PlayShake (duration);
		}

		public void PlayCameraDelayedShake(float duration = 0.5f, float delayed = 4f, Action callbackFun = null)
		{
			QuestionMatchMgr.GetInstance ().GetCameraController ().PlayDelayedShake (duration, delayed, callbackFun);
		}
		/// <summary>
		/// 摄像机动画
		/// </summary>
		public void PlayCameraAnimator(string animatorName)
		{
			// Any camera animation first ends the battle state; only "start_battle" turns it back
			// on, through the tween callback below.
			this.m_isBattleState = false;

			if (animatorName == "start_battle") 
			{
				this.m_topicPanel.Hide ();

				this.m_isStartAnswer = false;

				// The tween's OnComplete fires after 1 s; only then is the battle state set, the
				// answer markers laid out and the cards dispersed.
				this.Transform.DOLocalMoveX (0f, 1f).SetEase (Ease.Linear).OnComplete (()=>{
					
					this.m_isBattleState = true;

					this.RefreshAnswerOrder();

					this.PlayCardAnimation("card_disperse");
				});
			}
			// Recorded after the "start_battle" setup so later checks see which animation was last
			// requested.
			this.m_cameraAnimatorName = animatorName;

			QuestionMatchMgr.GetInstance ().GetCameraController ().PlayAnimator (animatorName);
		}

		public void PlaySource(string audioName)
		{
			string name = Utils.GetAssetName (audioName, AssetSuffixEnum.ogg);
			// Plays through the panel's own AudioSource, using the AudioFish asset type, unlike
			// Play3DSound.
			EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string, AudioSource>("SettingEvent.PlayLogicSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.AudioFish, name, m_audioSource);
		}
		/// <summary>
		/// 播放背景音乐
		/// </summary>
		public void PlayBgMusic(int id)
		{
			// The id is looked up in AudioFilesMgr and the name gets the ogg suffix through Utils.
			string name = Utils.GetAssetName (DataMgrBase<AudioFilesMgr>.instance.GetDataById(id).AudioName, AssetSuffixEnum.ogg);
			
			EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string>("SettingEvent.PlayMusic", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, name);
		}

		public void Play3DSound(int id, AudioSource source)
		{
			// Plays on the source passed in, such as a player's or the boss's audio source, so the
			// sound comes from that object.
			EventDispatcher.TriggerEvent<ResourceLoader.AssetModule, ResourceLoader.AssetType, string, AudioSource>("SettingEvent.PlayLogicSound", ResourceLoader.AssetModule.Base, ResourceLoader.AssetType.Audio, DataMgrBase<AudioFilesMgr>.instance.GetDataById(id).AudioName + ".ogg", source);
		}

		public void GeneratePlayerIcon(Transform trans, int index)
		{
			// The sprite arrives through a callback, and the Image on trans is updated only when
			// it does.
			PlayerIconManager.GenerateSprite (m_matchPlayerList[index].GetSurface (), (sprite)=>{
				Image icon = trans.GetComponent<Image>();
				icon.sprite = sprite;
			});
		}

		public Vector3 GetPlayerScreenPoint(int index)
		{
			// Without the scene camera it logs an error and returns the zero vector, which would
			// place markers at the canvas origin.
			if (!m_camera) 
			{
				Debug.LogError ("相机组件不存在");
				return Vector3.zero;
			}

			Vector2 screenPos = new Vector2();

			Vector3 playerPoint = this.GetPlayerPoint (index);

			// World space -> Screen space   世界坐标转像素坐标
			Vector2 tempPos = m_camera.WorldToScreenPoint (playerPoint);

			// Screen space -> Local UI space
			RectTransformUtility.ScreenPointToLocalPointInRectangle (m_rectTrans, tempPos, m_worldCamera, out screenPos);

			// The result is a local position inside the canvas RectTransform, which is why
			// RefreshAnswerNumber can assign it to localPosition.
			return screenPos;
		}

		/// <summary>
		/// 排序
		/// </summary>
		private void RefreshAnswerOrder()
		{	
			// The row height is measured once from player 1 and reused for every later layout.
			if (m_targetPlayerY == -1f) {
				m_targetPlayerY = this.GetPlayerScreenPoint (1).y; 
			}

			// Answered players take slots 0 onward in answer order, and waiting players take the
			// slots after them. Example: with order list [2,0] and wait list [1,3], players 2 and
			// 0 get numbered slots 0 and 1, and players 1 and 3 get waiting slots 2 and 3.
			for (var i = 0; i < this.m_orderWaitList.Count; i++) {
				
				this.RefreshAnswerNumber (m_orderWaitList [i], m_orderNumberList.Count + i, true);
			}

			for (var i = 0; i < this.m_orderNumberList.Count; i++) {
				
				this.RefreshAnswerNumber (m_orderNumberList [i], i, false);
			}
		}

		/// <summary>
		/// 排序序列
		/// </summary>
		private void RefreshAnswerNumber(int orderIndex, int index, bool isWait = false)
		{
			// index selects the marker slot, and orderIndex is the player whose x position is
			// used; only one marker of the pair stays active.
			Transform answerWaitTrans = m_answerWaitList [index];
			Transform answerNumTrans = m_answerNumberList [index];

			Vector3 playerPoint = this.GetPlayerScreenPoint (orderIndex);

			Vector3 pos = new Vector3 (playerPoint.x, m_targetPlayerY, playerPoint.z);

			answerWaitTrans.gameObject.SetActive (isWait);

			answerNumTrans.gameObject.SetActive (!isWait);
			
			if (isWait) {
				
				answerWaitTrans.localPosition = pos;
			}

			else {
				
				answerNumTrans.localPosition = pos;
			}
		}

		/// <summary>
		/// 是否四个回答 是否刷新界面
		/// </summary>
		private void RefreshWarning()
		{
			// Called once per revealed answer; the equality test makes the warning appear once per
			// round, on the fourth answer.
			this.m_answerNumber += 1;

			if (this.m_answerNumber == 4) {
				
				this.m_normalPanel.ShowWarning (m_proxy.GetQuestionNum ());
			}
		}
		/// <summary>
		/// 重置序号
		/// </summary>
		private void ResetNumberPoint()
		{
			for (var i = 0; i < 4; i++) 
			{
				// Hides all eight markers, skipping slots that Init did not find.
				if (m_answerWaitList [i]) 
				{
					m_answerWaitList [i].gameObject.SetActive (false);
				}

				if (m_answerNumberList [i]) 
				{
					m_answerNumberList [i].gameObject.SetActive (false);
				}
			}
		}

		#region Event Handler

		private void Begin_Callback()
		{
			// Closes the loading panel first, since the match is ready once this event arrives.
			EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.LoadingPanel);

			m_matchPlayerList = this.m_proxy.GetMatchPlayerList ();

			QuestionMatchMgr.GetInstance ().GetPlayerController ().GeneratePlayer (m_matchPlayerList);

			this.PlayerHalo ();
			
			// Sets the views for the current step before the switch below replays that step's
			// handler; in the question step Question_Callback refreshes the view a second time.
			this.RefrehView (this.m_proxy.GetCurState ());
			
			this.m_normalPanel.RefreshUI ();

			// Read before the switch so StartAnswer_Callback, when the match rejoins in the answer
			// step, refreshes cards for the right question.
			this.m_topicId = this.m_proxy.m_questionCurID;
			
			if ( this.m_proxy.IsBossAngry () ) {
				
				this.PlayEffect ("boss_anger_smoking0", Vector3.zero);
			}

			switch (this.m_proxy.GetCurState()) {
			case QuestionStep.Q_FB_STATE_IDL:

				break;
			case QuestionStep.Q_FB_STATE_ENTER:
				
				this.ResetNumberPoint ();

				QuestionMatchMgr.GetInstance ().GetBossController ().PlayAppearance ();

				QuestionMatchMgr.GetInstance ().GetCameraController ().PlayCameraEnter ();
				break;
			case QuestionStep.Q_FB_STATE_QUESTION:
				
				this.Question_Callback (this.m_proxy.m_questionCurID);

				break;
			case QuestionStep.Q_FB_STATE_ANSWER:

				this.StartAnswer_Callback ();

				break;
			case QuestionStep.Q_FB_STATE_SHOW:

				break;
			case QuestionStep.Q_FB_STATE_ENGRY:

				this.BossAngry_Callback ();

				break;
			case QuestionStep.Q_FB_STATE_SETTLE:

				// The settle step also replays the boss anger sequence.
				this.BossAngry_Callback ();
				break;
			case QuestionStep.Q_FB_STATE_OVER:
				
				break;
			default:
				break;
			}
		}
		private void Result_Callback()
		{
			// The commend button is hidden for good once the result arrives.
			m_commendedTrans.gameObject.SetActive (false);

			Settle settle = m_proxy.GetSettle ();

			// On a win the settle view comes after a 6 s tween. On a loss it comes at once if
			// "start_battle" was already requested; otherwise that animation is started and settle
			// follows after 2.5 s.
			if (settle.Win) {
				
				this.Transform.DOLocalMoveX (0f, 6f).SetEase (Ease.Linear).OnComplete (()=>{
					
					this.RefrehView(QuestionStep.Q_FB_STATE_SETTLE);
				});
			}

			else {
				
				if (m_cameraAnimatorName == "start_battle") {
					
					this.RefrehView (QuestionStep.Q_FB_STATE_SETTLE);
				}

				else {

					this.PlayCameraAnimator ("start_battle");

					this.Transform.DOLocalMoveX (0f, 2.5f).SetEase (Ease.Linear).OnComplete (()=>{
						
						this.RefrehView(QuestionStep.Q_FB_STATE_SETTLE);
					});
				}
			}
		}

		private void BossAngry_Callback()
		{
			// The shake comes 4.15 s after the call, so it falls late in the anger animation that
			// starts here.
			this.PlayCameraDelayedShake (0.5f, 4.15f);

			QuestionMatchMgr.GetInstance ().GetBossController ().PlayBossAnger ();

			this.PlayCameraAnimator ("boss_angry");

			this.PlayEffect ("boss_angry0", Vector3.zero);

			this.PlayEffect ("boss_anger_smoking0", Vector3.zero);
		}

		private void StartAnswer_Callback()
		{
			// Resets the round: the answer count, both order lists, then all four players 0 to 3
			// are put back on the waiting list.
			this.m_answerNumber = 0;

			this.m_isStartAnswer = true;

			this.m_orderWaitList.Clear ();

			this.m_orderNumberList.Clear ();

			QuestionMatchMgr.GetInstance ().GetCardController ().RefreshCardSprite (m_topicId);

			this.PlayCardAnimation("card_merge");

			for (var i = 0; i < 4; i++) {
				
				this.m_orderWaitList.Add (i);
			}
		}

		private void Question_Callback(int topicId)
		{
			this.m_topicId = topicId;
			
			this.RefrehView (QuestionStep.Q_FB_STATE_QUESTION);
		}

		private void Answer_Callback(int index)
		{	
			// The battle camera starts when the local player's own answer arrives, and only if it
			// was not already the last animation requested.
			if (m_proxy.GetPlayerIndex () == index) {

				if (m_cameraAnimatorName != "start_battle") {
					PlayCameraAnimator ("start_battle");
				}
			}

			// Duplicate reports for a player are ignored; outside the battle state the lists
			// change but the layout waits for the "start_battle" callback.
			if (!this.m_orderNumberList.Contains (index)) {
				
				this.m_orderNumberList.Add (index);

				this.m_orderWaitList.Remove (index);

				if (this.m_isBattleState) {
					
					this.RefreshAnswerOrder ();
				}
			}
		}
		/// <summary>
		///  中心点特效 boss特效位置点 地面特效 播放卡牌动画 玩家boss动画 刷新界面
		/// </summary>
		private void PlayerAnswer_Callback(ShowAnswer showAnswer)
		{
			// Markers are hidden before the animations for the revealed answer start.
			this.ResetNumberPoint ();
			
			int score = showAnswer.Score;
			int answer = showAnswer.Answer;
			int index = (int)showAnswer.Id;

			bool isRight = showAnswer.Right;

			// The boss health ratio is read now and captured by the callbacks below, so they use
			// the value at reveal time.
			float bossHP = m_proxy.GetRatioBossHP ();

			Debug.Log ("BOSS血量 ------------------------------> " + m_proxy.GetBossHP ());

			if (isRight) {
				
				this.Play3DSound (100007, QuestionMatchMgr.GetInstance ().GetPlayerController ().GetPlayerAudio (index));

				this.PlayPlayerAnimator (index, AnimationKey.Attack);

				// For a right answer, score, camera effects and damage text wait for the player's
				// skill callback.
				QuestionMatchMgr.GetInstance ().GetPlayerController ().ReleaseSkill (m_topicId, answer, isRight, index, (pos)=>{

					if (m_normalPanel != null) {
						
						m_normalPanel.RefreshPlayerScore (index, score, bossHP);
					}

					// A ratio of 0 or below starts the boss defeat sequence instead of the shake
					// and warning count, so RefreshWarning is not called for the killing answer.
					if (bossHP > 0f) { // boss没死

						this.PlayCameraShake ();

						this.RefreshWarning ();

					} else {//boss死了

						//慢镜头播放 boss逃跑动作  分配玩家属性  获得奖励
						Time.timeScale = 0.3f;

						this.PlayCameraAnimator ("slow_motion");

						QuestionMatchMgr.GetInstance ().GetPlayerController ().AwardChangePlayerSteats ();

						this.Transform.DOLocalMoveX (0f, 1f).SetEase (Ease.Linear).OnComplete (()=>{

							Time.timeScale = 1f;

							QuestionMatchMgr.GetInstance ().GetEffectMgr().StopAllEffect();

							QuestionMatchMgr.GetInstance ().GetBossController ().PlayBossEscape (() => {
								
								this.PlayCameraAnimator ("result");
							});
						});
					}

					this.Play3DSound (100010, QuestionMatchMgr.GetInstance ().GetBossController ().GetBossAudio ());

					QuestionMatchMgr.GetInstance ().GetBossController ().PlayBossHit ();

					this.PlayEffect ("boss_hit0", Vector3.zero);

					// The text is chosen by player index, which must be 0 to 3 to match the four
					// colors.
					var damage = m_damageTextList [index];

					damage.rectTransform.anchoredPosition = QuestionMatchMgr.GetInstance ().GetBossController ().GetBossDamagePos (m_damageRootTran);

					damage.text = ("+" + showAnswer.Hurt.ToString ());

					damage.gameObject.SetActive (true);

					// The text rises 150 units over 1 s from the boss damage position, then hides;
					// the wrong-answer text below rises 100.
					damage.transform.DOLocalMoveY (damage.rectTransform.localPosition.y + 150f, 1f).SetEase (Ease.Linear).OnComplete (()=>{
						
						damage.gameObject.SetActive (false);
					});                                                         
				});                                                             

			} else {
				
				// For a wrong answer the boss strikes back after the player's skill, and score,
				// shake and damage text wait for the boss skill to reach the player.
				QuestionMatchMgr.GetInstance ().GetPlayerController ().ReleaseSkill (m_topicId, answer, isRight, index, (point)=>{
			
					this.Play3DSound (100008, QuestionMatchMgr.GetInstance ().GetBossController ().GetBossAudio () );

					QuestionMatchMgr.GetInstance ().GetBossController ().PlayBossAttackAnimator ();
					
					this.PlayEffect ("card_dis0", point);
					
					Vector3 tempPlayerPoint = this.GetPlayerPoint (index);

					QuestionMatchMgr.GetInstance ().GetBossController().ReleaseSkill (tempPlayerPoint, ()=>{

						if (m_normalPanel != null) {
							
							m_normalPanel.RefreshPlayerScore (index, score, bossHP);
						}

						this.PlayCameraShake ();

						this.RefreshWarning ();

						this.Play3DSound (100009, QuestionMatchMgr.GetInstance ().GetPlayerController ().GetPlayerAudio (index) );

						this.PlayPlayerAnimator (index, AnimationKey.Hit);

						// The hit effect plays one unit below the player's point.
						this.PlayEffect ("player_hit0", tempPlayerPoint - Vector3.up);

						var damage = m_damageTextList [index];

						damage.rectTransform.anchoredPosition = QuestionMatchMgr.GetInstance ().GetPlayerController ().GetPlayerDamagePos(m_damageRootTran, index);

						damage.text = ("-" + showAnswer.Hurt.ToString ());

						damage.gameObject.SetActive (true);

						damage.transform.DOLocalMoveY (damage.rectTransform.localPosition.y + 100f, 1f).SetEase (Ease.Linear).OnComplete (()=>{
							
							damage.gameObject.SetActive (false);
						});
					});
				});
			}
		}
		#endregion


		private Vector3 GetPlayerPoint(int index)
		{
			// Returns the player's world position, which GetPlayerScreenPoint converts and
			// PlayerHalo and the wrong-answer path use directly.
			return QuestionMatchMgr.GetInstance().GetPlayerController().GetPlayerPoint(index);
		}

		#region Event Callback
		
		private static System.Action dmt;
		
		#endregion
	}
	
	
	
	#region Other Class

	/// <summary>
	/// Holds references for one award rank row; the constructor sets only root and text, so time,
	/// award and icon stay null until assigned.
	/// </summary>
	public class UIAwardRank
	{
		public Transform root;
		public Text text;
		public Text time;
		public Text award;
		public Image icon;
		
		public UIAwardRank(Transform tran, Text text)
		{
			this.root = tran;
			this.text = text;
		}
	}
	
	#endregion
}
