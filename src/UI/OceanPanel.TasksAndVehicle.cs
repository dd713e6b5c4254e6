/*
 * Drives the ocean panel's task strip and vehicle and driving buttons. Task data comes from
 * TaskProxy and vehicle state from OceanProxy, each fetched fresh from the ProxyManager singleton
 * on every call. Task views stay in step through the index-based shell list m_shellList, the
 * progress slider and the description label. __ChangePlayerState is the central switch for button
 * visibility: it keys off the player's motion-state string and first reloads the scene-specific
 * drive icons. Button handlers change shared panel fields such as isHide, reqTaskRwd and
 * m_bIsControlUI, and the layout code reads them back through _UpdateButtonSelectList and
 * __UpdateControlUI.
 */
using System;



using UnityEngine;

using UnityEngine.UI;

using Core;

using DG.Tweening;

using UnityEngine.EventSystems;

using ResourceLoader;

using Entity;


using proxy;

using Common;

namespace UI
{
	public partial class OceanPanel : UIBase
	{
		#region 任务提示

		private void __OnClickTaskNoteBtn()
		{
			// The task note button does the same thing as the menu key, so both inputs stay in
			// sync.
			__HandleMenuKey();
		}
		#endregion

		#region 任务列表
		//隐藏任务列表
		private void __OnClickTaskListHideBtn()
		{
			PlayBtnAudio();
			// SetDelay holds the shrink back by one second, and it then scales to zero over 0.3s.
			// The object is only deactivated in OnComplete, so it disappears after it has visibly
			// shrunk.
			m_taskAvailable.DOScale(Vector3.zero, 0.3f).OnComplete(() => 
			{
				m_taskAvailable.gameObject.SetActive(false);
			}).SetDelay(1);
		}
		//描述文字点击
		private void __OnClickTaskDescText(PointerEventData eventData)
		{
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			PlayTaskAudio();
		}
		//任务前往按钮点击
		private void __OnClickTaskGoBtn()
		{
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			// If the current task is finished, the go button claims its reward instead of
			// navigating. Otherwise it acts on the task's condition id.
			int state = taskProxy.GetCurTaskState();
			if (state == (int)TaskState.Complete)
			{
				int taskIndex = taskProxy.GetCurTaskIndex();
				__OnClickTaskRewardBtn(taskIndex);
				return;
			}

			int conditionId = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>().GetCurTaskConditionId();
			int topicid = GetAvaliableTopicId();
			// Cases 1 to 3 send an identical jump request. The target topic comes from
			// GetAvaliableTopicId, not from the condition. Conditions 10 and 12 and any unknown id
			// do nothing.
			switch (conditionId)
			{
				//进行船宝航行航行
				case 1:
					OceanWorldManager.GetInstance().MyselfEntity.Jump2TopicReq(topicid, true);
					break;
				//进行章鱼哥航行
				case 2:
					OceanWorldManager.GetInstance().MyselfEntity.Jump2TopicReq(topicid, true);
					break;
				//进行超人博士航行
				case 3:
					OceanWorldManager.GetInstance().MyselfEntity.Jump2TopicReq(topicid, true);
					break;
				//跳转到最近的海上交通工具
				case 4:
					OceanWorldManager.GetInstance().MyselfEntity.Jump2NearestVehicle();
					break;
				//重置垃圾且收集垃圾
				case 5:
					__OnClickRubbishCollect();
					break;
				case 6:
					__OnClickKnowledgeBtn();
					break;
				//发送聊天消息 
				case 7:
					//发送聊天消息
					__OnClickChatBtn();
					break;
				//进行竞速游戏
				case 8:
					//开启竞速传送面板
					__OnClickRaceBtn();
					break;
				//跳转到知识网格门
				case 9:
					OceanWorldManager.GetInstance().MyselfEntity.Jump2MapDoor(true);
					break;
				//参加球球对战
				case 10:
					break;
				//换衣服
				case 11:
					__OnClickClothesBtn();
					break;
				//闲聊
				case 12:
					break;
				default:
					break;
			}
		}
		//点击贝壳
		private void __OnClickTaskRewardBtn(int taskIndex)
		{
			PlayBtnAudio();
			Debug.Log("__OnClickTaskRewardBtn:" + taskIndex);
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			bool isComplete = taskProxy.GetTaskIsCompleteByIndex(taskIndex);
			// A shell whose task is not complete returns here, before reqTaskRwd is set or any
			// request is sent.
			if (!isComplete) return;
			reqTaskRwd = true;
			// The proxy maps the shell index to a task id, because the reward request is keyed by
			// id.
			int taskId = taskProxy.GetTaskIdByIndex(taskIndex);
			taskProxy.ReqGetEveryDayReward(taskId);
		}
		//显示领取奖励动画
		private void ShowTaskReward(int taskIndex, Action cb)
		{
			// Reads audio row 161002, builds its .ogg asset name and raises the PlayUISound event
			// with the asset and bundle names.
			var crad = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(161002);
			var AudioName = Utils.GetAssetName(crad.AudioName, AssetSuffixEnum.ogg);
			string AbName = crad.AbName;
			EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", AudioName, AbName);
			m_taskRwdImg.SetActive(true);
			// The reward image starts on the tapped shell, which places it in the same coordinate
			// space as the shell.
			m_taskRwdImg.transform.position = m_shellList[taskIndex].transform.position;
			var effGo = m_shellList[taskIndex].Find("shell_open/renwu_beike_dk/diandian");
			if (effGo != null) effGo.gameObject.SetActive(true);

			Vector3 endPos = m_home_Left.Find("Star").position; //奖励飞行结束点
			float time = 0.8f;
			//飞行动画
			m_taskRwdImg.transform.DOMove(endPos, time);
			// From() makes the scale grow from 0.5 to the image's current scale while DOMove flies
			// it for the same 0.8s. When both finish, the image and sparkle are hidden, the star
			// counter updates and then cb runs.
			m_taskRwdImg.transform.DOScale(0.5f, time).From().OnComplete(() => 
			{
				m_taskRwdImg.SetActive(false);
				effGo.gameObject.SetActive(false);
				PlayTextTween();
				if (cb != null) cb();
			});
		}
		//播放文本缓动
		private void PlayTextTween()
		{
			// Grows the star label by 0.5 for 0.2s, and two Yoyo loops bring it back to its start
			// size.
			m_starNum.transform.DOBlendableScaleBy(Vector3.one * 0.5f, 0.2f).OnComplete(() =>
			{

			}).SetLoops(2, LoopType.Yoyo);

			RoleDataProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
			int curStar = proxy.CurRoleData().star;
			// The counter assumes the role data already holds the reward. For example, star 30
			// with taskRwdNum 5 counts the text from 25 up to 30 in 0.1s.
			int oldStar = curStar - taskRwdNum;
			DOTween.To(() => oldStar, (x) =>
			{
				m_starNum.text = x.ToString();
			}, curStar, 0.1f);
			Debug.LogError("PlayTextTween============:" + oldStar + "--" + curStar);

		}
		//需要动态显示任务描述时传 needDynamic = true
		private void ShowTaskProgressDesc(bool needDynamic = false)
		{
			//正常UI
			m_taskNormal.gameObject.SetActive(true);
			// needDynamic is never read. The method only switches to the normal task view by
			// hiding the available-task list.
			m_taskAvailable.gameObject.SetActive(false);

		}
		//刷新任务描述
		private void UpdateTaskDesc()
		{
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			int taskId = taskProxy.CurTaskId;   //当前任务id
			int state = taskProxy.GetCurTaskState();
			int conditionId = taskProxy.GetTaskConditionIdByTaskId(taskId);  //任务条件id
			int totalNum = taskProxy.GetTaskTotalNumBuyId(taskId);           //任务完成总量，需求量
			int curNum = taskProxy.GetTaskCompleteNumByTaskId(taskId);    //当前任务完成量
			// The template is looked up by condition id in the Chinese table and is replaced by
			// the English table's row when the language is EN.
			string str = ExcelParser.DataMgrBase<Represent_CNMgr>.instance.GetDataById(conditionId).Represent;
			if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.EN)
			{
				str = ExcelParser.DataMgrBase<Represent_ENMgr>.instance.GetDataById(conditionId).Represent;
			}
			if (state == (int)TaskState.Complete)
			{
				// Completed and rewarded tasks get their own go-button text id and swap the
				// template's #ff2b58 colour tag for #43f932. Tasks still underway keep the button
				// text and colour as they were.
				m_taskGoText.SetLocalizationName(103009);
				str = str.Replace("<color=#ff2b58>", "<color=#43f932>");
			}
			else if (state == (int)TaskState.ReceivedAward)
			{
				m_taskGoText.SetLocalizationName(103010);
				str = str.Replace("<color=#ff2b58>", "<color=#43f932>");
			}
			// Format argument {0} is the total, {1} the current count and {2} the total again. For
			// example, a template "{1}/{0}" with total 3 and current 1 gives "1/3".
			string label = string.Format(str, totalNum, curNum, totalNum);
			m_taskDescText.text = label;
		}
		//动画实现进度条加载
		private void UpdateTaskProgreeBar(bool needDynamic)
		{
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			int totalGroupNum = taskProxy.GetTaskGroupNum();
			int groupCompleteNum = taskProxy.GetTaskGroupCompleteNum();

			// The bar ends at the fraction of the group that is complete and starts from the
			// current task index. With 5 tasks, index 1 and 2 complete, it runs from 0.2 to 0.4. A
			// totalGroupNum of 0 gives NaN or infinity from the float division rather than an
			// exception.
			float endValue = (float)groupCompleteNum / totalGroupNum;
			float startValue = (float)taskProxy.GetCurTaskIndex() / totalGroupNum;
			if (needDynamic)
			{
				DOTween.To(() => startValue, (x) =>
				{
					m_taskSlider.value = x;
				}, endValue, 0.75f).SetEase(Ease.Linear).OnComplete(() =>
				{
					// Setting endValue again on completion makes the slider finish exactly on the
					// target.
					m_taskSlider.value = endValue;
				});
			}
			else
			{
				m_taskSlider.value = endValue;
			}
		}
		//更新贝壳状态
		private void UpdateTaskShellState()
		{
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			int count = 0;
			int curTaskIndex = taskProxy.GetCurTaskIndex();
			// The dictionary is only used as a counter. Shells 0 through curTaskIndex, inclusive,
			// are refreshed, so index 2 updates shells 0, 1 and 2. Later shells keep their
			// previous look, and the loop never goes beyond the dictionary's entry count.
			foreach (var item in taskProxy.TaskStateDic1)
			{
				if (count > curTaskIndex) break;
				ChangeShellState(count);
				count++;
			}
		}
		//改变贝壳状态
		private void ChangeShellState(int taskIndex)
		{
			TaskProxy taskProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>();
			TaskState taskState = taskProxy.GetTaskStateByIndex(taskIndex);
			Transform t = m_shellList[taskIndex];
			// Each shell has three children, and the three known states turn exactly one of them
			// on. Any other state leaves the shell unchanged. A claimed shell also loses its star
			// effect.
			switch (taskState)
			{
				//进行中
				case TaskState.Underway:
					t.Find("shell_underway").gameObject.SetActive(true);
					t.Find("shell_complete").gameObject.SetActive(false);
					t.Find("shell_open").gameObject.SetActive(false);
					break;
				//完成未领取
				case TaskState.Complete:
					t.Find("shell_underway").gameObject.SetActive(false);
					t.Find("shell_complete").gameObject.SetActive(true);
					t.Find("shell_open").gameObject.SetActive(false);
					break;
				//已领取
				case TaskState.ReceivedAward:
					t.Find("shell_underway").gameObject.SetActive(false);
					t.Find("shell_complete").gameObject.SetActive(false);
					t.Find("shell_open").gameObject.SetActive(true);
					HideTaskEffStar(taskIndex);
					break;
				default:
					break;
			}

		}
		//隐藏任务特效星星
		private void HideTaskEffStar(int taskIndex)
		{
			Transform t0 = m_shellList[taskIndex].Find("shell_open/renwu_beike_dk/stars");
			// Find returns null when the path is missing, so shells without the effect child are
			// skipped.
			if (t0 != null)
			{
				t0.gameObject.SetActive(false);
			}
		}
		#endregion
		private void __OnClickStopDriveBtn()
		{
			// In console mode this button reconnects the network instead, and it returns before
			// any click sound plays.
			if (AppConst.ConsoleGameMode)  //pc只有home键，若断开连接（键盘操作）后重连
			{
				TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
				return;
			}
			PlayBtnAudio();
			Action CallBack = () =>
			{
				TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().CancleDriveVehicleRequest();
			};

			// Leaving a hot-air balloon goes through the tips panel, and its confirm button
			// finishes the ride by event. Only other vehicles cancel driving straight away through
			// CallBack.
			if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsHotAirBalloon())
			{
				m_TipsPanel.SetActive(true);
			}
			else
			{
				CallBack();
			}
		}
		#region 热气球
		void __OnClickCancelBtn()
		{
			m_TipsPanel.SetActive(false);
		}
		void __OnClickConfirmBtn()
		{
			// Raises FinishSkyAround before closing the panel. The cancel button just closes it.
			EventDispatcher.TriggerEvent("OceanEventsType.FinishSkyAround");

			m_TipsPanel.SetActive(false);
		}
		#endregion
		private void __OnClickMainPage()
		{
			// Stops the player, tells GameProxy, then returns to the login scene with a version
			// recheck. The main scene is reloaded only in that call's callback.
			StopMoveImmediately();
			TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().BackToMainPage();
			Action cbMainPage = () =>
			{
				TSingletonM<CustomScenesManager>.GetInstance().ReLoadMainSceneFromLogin(null, false);
			};
			TSingletonM<CustomScenesManager>.GetInstance().GoBackLoginSceneAndReCheckVersion(cbMainPage);
		}

		private void __OnClickNewExclusiveBtn()
		{
			StopMoveImmediately();
			UIData data = new UIData();
			// The popup panel receives a one-element array that holds the activity popup with id
			// 104.
			data.data = new object[1];
			data.data[0] = TSingleton<ProxyManager>.GetInstance().GetProxyByType<ActivityProxy>().GetPopupByID(104);
			EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.PopupPanel, data);
		}

		//隐藏显示UI
		private void __OnClickHideBtn()
		{
			PlayBtnAudio();
			// When isHide is set, the strip slides to x 60, the arrow turns to -45 degrees and the
			// backing widens to 1110. Otherwise these go to -385, 0 and 670, all over 0.5s. The
			// flag flips afterwards so the next tap reverses the move.
			if (isHide)
			{
				m_HideBtns.DOLocalMoveX(60, 0.5f);
				m_HideBtnImage.DOLocalRotate(new Vector3(0, 0, -45), 0.5f);
				m_HideImage.DOSizeDelta(new Vector2(1110, 190), 0.5f);
			}
			else
			{
				m_HideBtns.DOLocalMoveX(-385, 0.5f);
				m_HideBtnImage.DOLocalRotate(Vector3.zero, 0.5f);
				m_HideImage.DOSizeDelta(new Vector2(670, 190), 0.5f);
			}
			isHide = !isHide;
			// Rebuilds the selectable-button list from the current rent and drive flags after the
			// layout change.
			_UpdateButtonSelectList(m_bRentVehicle, m_bDriving, false);
		}
		//标记是否新手
		void OnPlayerIsNew(bool status)
		{
			TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsNewPlayer = status;
		}

		//为地图icon切换喜爱的图片icon
		void __ShowVehicleIconForMap()
		{
			GameSceneType sceneType = TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;
			// Ocean004 and Ocean005 use one pair of stop and drive icon names and every other
			// scene uses another pair. Both icons load from the maps_tropic01_icon_ocean bundle.
			if (sceneType == GameSceneType.Ocean004 || sceneType == GameSceneType.Ocean005)
			{
				m_StopIconName = "xiache";
				m_DeviceIconName = "kaiche";
			}
			else
			{
				m_StopIconName = "tingche";
				m_DeviceIconName = "jiashi";
			}
			__LoadDeviceIcon(m_StopIconName, m_StopDeviceImg);
			__LoadDeviceIcon(m_DeviceIconName, m_DeviceImg);
		}

		void __LoadDeviceIcon(string iconName, Image img)
		{
			ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
			string bundleName = Utils.GetAssetName(iconName, AssetSuffixEnum.png);
			// The load is asynchronous, so the sprite is set and the image resized to the sprite's
			// native size only when the callback runs.
			rm.LoadAssetAsync<Sprite>(bundleName, "maps_tropic01_icon_ocean", (spr) =>
			{
				img.sprite = spr;
				img.SetNativeSize();
			});
		}

		//根据海洋交通工具的类型来设置开始和结束按钮的显示状态
		void __VehicleIconState()
		{
			bool isShow = false;
			// Hides the drive button first, so every early return below leaves it hidden.
			__SetDeviceBtnState(isShow);
			OceanProxy proxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>();
			VehicleBaseBean vehicleBase = proxy.RentVehicleBean;
			if (vehicleBase == null) return;
			if (proxy.IsRentVehicle == false) return;
			GameSceneType sceneType = TSingletonM<CustomScenesManager>.GetInstance().CurGameScene;
			// In Ocean004 and Ocean005 only vehicle types above 1 offer the drive button. In other
			// scenes only type 1 does.
			if (sceneType == GameSceneType.Ocean004 || sceneType == GameSceneType.Ocean005)
			{
				isShow = vehicleBase.Type > 1;
			}
			else
			{
				isShow = vehicleBase.Type == 1;
			}
			if (proxy.IsHotAirBalloon())
			{
				return;
			}
			// A vehicle already being driven shows the stop button and ignores isShow.
			if (proxy.IsDriveVehicle)
			{
				__SetStopDeviceBtn(true);
			}
			else
			{
				__SetDeviceBtnState(isShow);
			}

		}

		void __SetDeviceBtnState(bool state)
		{
			// The drive button keeps its current visibility while the player is in the Transform
			// state.
			if (OceanWorldManager.GetInstance().MyselfEntity.CurrentMotionState != "Transform")
			{
				m_deviceBtn.gameObject.SetActive(state);
			}
		}

		void __SetStopDeviceBtn(bool state)
		{
			m_stopDeviceBtn.gameObject.SetActive(state);
		}


		//当玩家的状态改变显示骑上下桨的隐藏骑上下桨
		void __ChangePlayerState(Entity.PlayerEntity en)
		{
			Debug.LogError("当前鱼的状态：" + en.CurrentMotionState);
			// The icons are refreshed before the switch so the stop and drive buttons below show
			// the current scene's images.
			__ShowVehicleIconForMap();
			switch (en.CurrentMotionState)
			{
				case "Accompany":
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(true);
					m_relieveTrans.gameObject.SetActive(false);
					m_stopDeviceBtn.gameObject.SetActive(false);
					m_deviceBtn.gameObject.SetActive(false);
					_UpdateButtonSelectList(false, false, false);
					break;
				case "TransitionForTransform":
					SetImgGray(m_relieveTrans, true);
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(false);
					m_relieveTrans.gameObject.SetActive(true);
					m_stopDeviceBtn.gameObject.SetActive(false);
					m_deviceBtn.gameObject.SetActive(false);
					m_mapBtn.gameObject.SetActive(false);
					_UpdateButtonSelectList(false, false, true);
					m_bIsControlUI = false;
					__UpdateControlUI(m_bIsControlUI);
					break;
				case "Transform":
					SetImgGray(m_relieveTrans, false);
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(false);
					m_relieveTrans.gameObject.SetActive(true);
					m_stopDeviceBtn.gameObject.SetActive(false);
					m_deviceBtn.gameObject.SetActive(false);
					ActiveBtns(false);
					_UpdateButtonSelectList(false, false, false);
					break;
				// Cancel transitions only grey the button, rebuild the selection list and disable
				// the control UI. Every other button keeps whatever visibility it had.
				case "TransitionForCancelTransform":
					SetImgGray(m_relieveTrans, true);
					_UpdateButtonSelectList(false, false, true);
					m_bIsControlUI = false;
					__UpdateControlUI(m_bIsControlUI);
					break;
				case "TransitionForLearn":
					// The cast throws InvalidCastException unless en is a MyselfEntity. Velocity
					// is reset so the player stops before the learn transition.
					MyselfEntity originEn = ((MyselfEntity)en);
					SetImgGray(m_relieveTrans, true);
					originEn.ResetVelocity();
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(false);
					m_relieveTrans.gameObject.SetActive(true);
					m_stopDeviceBtn.gameObject.SetActive(false);
					m_deviceBtn.gameObject.SetActive(false);
					_UpdateButtonSelectList(false, false, false);
					break;
				case "TransitionForDrive":
					SetImgGray(m_stopDeviceBtn, true);
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(false);
					m_relieveTrans.gameObject.SetActive(false);
					m_stopDeviceBtn.gameObject.SetActive(true);
					m_deviceBtn.gameObject.SetActive(false);
					m_mapBtn.gameObject.SetActive(false);
					// Hot-air-balloon mode hides the joystick and most of the HUD at this point.
					// Other vehicles return from it unchanged.
					__SetOtherUIInVehicle(en);
					_UpdateButtonSelectList(true, true, true);
					m_bIsControlUI = false;
					__UpdateControlUI(m_bIsControlUI);
					break;
				case "TransitionForCancelDrive":
					SetImgGray(m_stopDeviceBtn, true);
					_UpdateButtonSelectList(false, false, true);
					m_bIsControlUI = false;
					__UpdateControlUI(m_bIsControlUI);
					break;
				case "Drive":
					SetImgGray(m_stopDeviceBtn, false);
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(false);
					m_relieveTrans.gameObject.SetActive(false);
					m_stopDeviceBtn.gameObject.SetActive(true);
					m_deviceBtn.gameObject.SetActive(false);
					m_mapBtn.gameObject.SetActive(false);
					m_knowledgeBtn.gameObject.SetActive(true);
					_UpdateButtonSelectList(true, true, false);
					break;
				// Fly does not touch the stop button itself, so it stays visible unless the
				// balloon check below hides it.
				case "Fly":
					SetImgGray(m_stopDeviceBtn, false);
					m_homeBtn.gameObject.SetActive(false);
					m_relieveAc.gameObject.SetActive(false);
					m_relieveTrans.gameObject.SetActive(false);
					m_deviceBtn.gameObject.SetActive(false);
					m_mapBtn.gameObject.SetActive(false);
					__SetOtherUIInVehicle(en);
					_UpdateButtonSelectList(true, true, false);
					break;
				case "Learning":
					MyselfEntity originEntity = (MyselfEntity)en;
					// Learning changes the UI only for a fish. Otherwise every button keeps its
					// current state.
					if (originEntity.IsFish)
					{
						SetImgGray(m_relieveTrans, false);
						m_homeBtn.gameObject.SetActive(false);
						m_relieveAc.gameObject.SetActive(false);
						m_relieveTrans.gameObject.SetActive(true);
						m_stopDeviceBtn.gameObject.SetActive(false);
						m_deviceBtn.gameObject.SetActive(false);
						ActiveBtns(false);
						_UpdateButtonSelectList(false, false, false);
					}
					break;
				default:
					// Any unlisted motion state brings the joystick back. The layout then depends
					// on whether a vehicle is rented and whether it is being driven.
					__SetETCThingState(true);
					//根据是否租赁交通工具来设置开始和结束按钮的显示
					if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsRentVehicle)
					{
						if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsDriveVehicle)
						{
							SetImgGray(m_stopDeviceBtn, false);
							m_homeBtn.gameObject.SetActive(false);
							m_relieveAc.gameObject.SetActive(false);
							m_relieveTrans.gameObject.SetActive(false);
							m_stopDeviceBtn.gameObject.SetActive(true);
							m_deviceBtn.gameObject.SetActive(false);
							m_mapBtn.gameObject.SetActive(false);
							m_knowledgeBtn.gameObject.SetActive(true);
							_UpdateButtonSelectList(true, true, false);
						}
						else
						{
							m_homeBtn.gameObject.SetActive(true);
							m_relieveAc.gameObject.SetActive(false);
							m_relieveTrans.gameObject.SetActive(false);
							m_stopDeviceBtn.gameObject.SetActive(false);
							m_deviceBtn.gameObject.SetActive(true);
							m_mapBtn.gameObject.SetActive(true);
							m_knowledgeBtn.gameObject.SetActive(true);
							ActiveBtns(true);
							_UpdateButtonSelectList(true, false, false);
						}
					}
					else
					{
						m_homeBtn.gameObject.SetActive(true);
						m_relieveAc.gameObject.SetActive(false);
						m_relieveTrans.gameObject.SetActive(false);
						m_stopDeviceBtn.gameObject.SetActive(false);
						m_deviceBtn.gameObject.SetActive(false);
						ActiveBtns(true);
						_UpdateButtonSelectList(false, false, false);
					}
					break;
			}
		}

		/// <summary>
		/// 热气球模式下，隐藏摇杆及其余UI
		/// </summary>
		/// <param name="en"></param>
		private void __SetOtherUIInVehicle(PlayerEntity en)
		{
			// Past this guard IsHotAirBalloon is true, so isVoice is true and every listed element
			// is hidden.
			if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsHotAirBalloon())
			{
				return;
			}
			bool isVoice = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsHotAirBalloon();
			__SetETCThingState(!isVoice);
			m_stopDeviceBtn.gameObject.SetActive(!isVoice);
			m_deviceBtn.gameObject.SetActive(!isVoice);
			m_settingBtn.gameObject.SetActive(!isVoice);
			m_vipBtn.gameObject.SetActive(!isVoice);
			m_leftBottom.gameObject.SetActive(!isVoice);
			m_taskAvailable.gameObject.SetActive(!isVoice);
			m_HideImage.gameObject.SetActive(!isVoice);
			m_HideBtn.gameObject.SetActive(!isVoice);
			m_mainPageBtn.gameObject.SetActive(!isVoice);

			bool complete = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>().IsAllComplete();
			if (complete)
			{
				m_taskAvailable.gameObject.SetActive(false);
			}

		}

		private void __SetETCThingState(bool state)
		{
			// ETCInput finds the joystick and move button by their GameObject names, so renaming
			// those objects changes what this toggles.
			ETCInput.SetControlVisible(m_moveJoystick.name, state);
		    ETCInput.SetControlVisible(m_moveBtn.name, state); // 开船上下桨屏蔽按钮
		}
	}
}
