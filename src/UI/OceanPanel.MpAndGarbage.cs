/*
 * Drives the ocean panel's HUD: it toggles the main buttons, keeps the star count and stamina bar
 * in sync, runs the stamina recovery and drain tweens, shows the rental-vehicle countdown, manages
 * joystick guide areas and plays the garbage-pickup sequence. Stamina changes come from a DOTween
 * tween that writes MyselfEntity.Mp and calls OnChangeMp on each step, and DelMpTimer runs before
 * either tween starts so only one of them writes Mp at a time. Garbage pickup chains asynchronous
 * loads: the sprite load starts the icon's rise, and the voice clip's load schedules RubbishFly
 * for when the clip ends. m_bContinueGuide, set by OnBroadcastCurTopUIPanel, decides whether the
 * rental-over notice is shown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Core;
using proxy;
using Google.Protobuf;
using Core.Network;
using DG.Tweening;
using Newtonsoft.Json;
using ICSharpCode.SharpZipLib.Zip;
using LitJson;
using UnityEngine.EventSystems;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;
using ROLE;
using Common;

namespace UI
{
    public partial class OceanPanel : UIBase
    {
        private void ActiveBtns(bool isActive)
        {
            // Every listed control follows isActive; the task-guide check below runs afterwards so
            // it can override the value set here.
            m_mapBtn.gameObject.SetActive(isActive);
            m_knowledgeBtn.gameObject.SetActive(isActive);
            m_leftBottom.gameObject.SetActive(isActive);
            m_taskAvailable.gameObject.SetActive(isActive);
            m_HideImage.gameObject.SetActive(isActive);
            m_HideBtn.gameObject.SetActive(isActive);
            m_mainPageBtn.gameObject.SetActive(isActive);

            // 如果已经完成主线任务，那么就把这个指引关掉
            bool isFinish = TSingleton<ProxyManager>.GetInstance().GetProxyByType<TaskProxy>().IsAllComplete();
            // Once all tasks are complete the task guide stays hidden even when isActive is true.
            if (isFinish)
            {
                m_taskAvailable.gameObject.SetActive(false);
            }
        }

        private void OnNotifyRaceStar(MessagePackage data)
        {
            // The message is parsed before the flag check, so it is consumed even when the label
            // is left unchanged.
            var starInfo = RaceStar.Parser.ParseFrom(data.body);
            // reqTaskRwd skips only one notification: the first one after it is set is ignored and
            // the flag is cleared, so the next update shows its star count.
            if(reqTaskRwd)
            {
                reqTaskRwd = false;     // 领取任务奖励星星不再更新界面
                return;
            }
            m_starNum.text = starInfo.Star.ToString();
        }

        private void OnRoleSurfaceChanged()
        {
            RoleDataProxy roleProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>();
            GameObject ownerGo = OceanWorldManager.GetInstance().MyselfEntity.OriginGo;
            // The equipment is applied to the player's world object at once, while the HUD icon
            // below is only updated when the asynchronous sprite generation calls back.
            PlayerSkinManager.ChangeEquipment(roleProxy.CurRoleData(), ownerGo, false);
            var roleData = roleProxy.CurRoleData();
            PlayerIconManager.GenerateSprite(roleData.surface, (sprite) => {
                var iconImgTrans = m_home_Left.Find("leftBottom/btns/Own/Icon");
                // The icon is looked up inside the callback; if the path is missing the error is
                // logged and the sprite is dropped.
                if (!iconImgTrans)
                {
                    Debug.LogError("角色ICON不存在");
                    return;
                }
                var icon = iconImgTrans.GetComponent<Image>();
                icon.sprite = sprite;
            });
        }

        //灰化星图按钮
        private void SetImgGray(Button btn, bool isGray)
        {
            Image image = btn.transform.Find("Image").GetComponent<Image>();
            if (!isGray)     //解灰
            {
                UIGray.Recovery(image);
                btn.interactable = true;

                // 对话变身的特殊处理
                if (btn == m_relieveTrans)
                {
                    // The transform button hides its own image when active (alpha 0) and shows the
                    // magic_wand child instead; the grayed branch reverses this.
                    image.color = new Color(1, 1, 1, 0);
                    btn.transform.Find("magic_wand").gameObject.SetActive(true);
                }
            }
            else
            {
                UIGray.SetUIGray(image);
                btn.interactable = false;

                // 对话变身的特殊处理
                if (btn == m_relieveTrans)
                {
                    // The colour is set after SetUIGray, so the grayed image is drawn opaque white
                    // while the wand is hidden.
                    image.color = Color.white;
                    btn.transform.Find("magic_wand").gameObject.SetActive(false);
                }
            }
        }
        private void ShowMpBar()
        {
            //初始化体力组
            //如果启动时体力满格则不显示体力组
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            bool isFull = myselfEntity.GetMpIsFull();
            // The stamina group is hidden when full; fill and stars are only updated when it is
            // shown.
            m_home_top.gameObject.SetActive(!isFull);
            if (!isFull)
            {
                // Only the part within the current slot is shown unless Mp equals MaxMp exactly;
                // e.g. Mp 150, MaxMp 100 gives 50 and a fill of 0.5, while Mp 100 gives a fill of
                // 1.
                int showMp = myselfEntity.Mp == myselfEntity.MaxMp ? myselfEntity.Mp : myselfEntity.Mp % myselfEntity.MaxMp;
                float percentValue = showMp / (float)myselfEntity.MaxMp;
                m_mpSliderImg.fillAmount = percentValue;

                //显示Star
                for (int i = 0, length = myselfEntity.EnergySlot - 1; i < length; i++)
                {
                    m_mpStartGo[i].SetActive(true);
                }
            }
        }

        private void OnChangeMp(float mpValue)
        {
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            // Values above one slot wrap to the current slot: 250 with MaxMp 100 gives 50, a fill
            // of 0.5.
            float showMp = mpValue <= myselfEntity.MaxMp ? mpValue : mpValue % myselfEntity.MaxMp;
            float percentValue = showMp / myselfEntity.MaxMp;
            m_mpSliderImg.fillAmount = percentValue;

            // Below 2% fill the handle effect is hidden.
            if (percentValue < 0.02f)
            {
                m_mpHandleEff.gameObject.SetActive(false);
            }
            else
            {
                m_mpHandleEff.gameObject.SetActive(true);
            }
            // The handle is moved along the bar's width; a fill of 0.5 on a 400-wide bar puts it
            // at x 200.
            float distance = percentValue * m_mpSliderImgRt.sizeDelta.x;
            m_mpHandleEff.transform.localPosition = new Vector3(distance, 0, 0);

            //显示Star
            for (int i = 0, length = myselfEntity.EnergySlot - 1; i < length; i++)
            {
                m_mpStartGo[i].SetActive(true);
            }
        }

        /// <summary>
        /// Unlike ShowMpBar, this sets the fill even when stamina is full and does not touch the
        /// stars.
        /// </summary>
        private void InitMpValue()
        {
            //初始化体力组
            //如果启动时体力满格则不显示体力组
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            var isFull = myselfEntity.GetMpIsFull();
            m_home_top.gameObject.SetActive(!isFull);
            int showMp = myselfEntity.Mp == myselfEntity.MaxMp ? myselfEntity.Mp : myselfEntity.Mp % myselfEntity.MaxMp;
            float percentValue = showMp / (float)myselfEntity.MaxMp;
            m_mpSliderImg.fillAmount = percentValue;
        }

        private void StartRecoveMp()
        {
            //恢复体力
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            // The target is the total over all slots; e.g. MaxMp 100 and EnergySlot 3 give 300.
            int fullValue = myselfEntity.MaxMp * myselfEntity.EnergySlot;
            float curMp = myselfEntity.Mp;
            // Kills any drain or earlier recovery tween first so two tweens do not write Mp at
            // once.
            DelMpTimer();
            // Duration is missing stamina over RestoreSpeed: Mp 120 towards 300 at speed 10 takes
            // 18 seconds, with linear ease.
            float time = (fullValue - myselfEntity.Mp) / ((float)myselfEntity.RestoreSpeed);
            DOTween.To(() =>
            {
                // The getter returns the Mp captured when the tween was built, so the tween starts
                // from that value.
                return curMp;
            }, (x) =>
            {
                // Mp stores the truncated integer while OnChangeMp gets the unrounded float, so
                // the bar moves smoothly between whole values.
                myselfEntity.Mp = (int)x;
                OnChangeMp(x);
            }, fullValue, time).
            SetEase(Ease.Linear)
            .SetId(m_recoverMpTween)
            .OnComplete(() =>
            {
                // When recovery ends the stamina group is hidden, matching the full-stamina state.
                m_home_top.gameObject.SetActive(false);
            });
        }

        //私有
        private void OnClickCancel()
        {
            PlayBtnAudio();
            confirmView.gameObject.SetActive(false);
        }

        private void OnClickConfirm()
        {
            PlayBtnAudio();
            confirmView.gameObject.SetActive(false);
        }

        //语音播放
        private void PlayCommonSpeekAudio(int voiceId)
        {
            string vName = CommonVoiceParse.GetVoiceByID(voiceId);
            string ab_name = CommonVoiceParse.GetVoiceAbNameByID(voiceId);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", Utils.GetAssetName(vName,AssetSuffixEnum.ogg), ab_name);
        }
        

        // Cached completion of the drain tween; running empty needs nothing more from the panel.
        private static TweenCallback crs;
        private static readonly TweenCallback csp = delegate { };

        /// <summary>
        /// 减少体力
        /// </summary>
        private void StartReduceMp()
        {
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            
            // The stamina group is shown before draining so the falling bar is visible.
            m_home_top.gameObject.SetActive(true);
            //由体力恢复公式计算出1秒钟恢复的值;
            var reduceMoveMp = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(10002);
            // Value1 of config 10002 is used as stamina drained per second.
            int speed = reduceMoveMp.Value1;
            //当前可用的体力值
            int fullValue = myselfEntity.MaxMp * myselfEntity.EnergySlot ;
            DelMpTimer();
            // Draining runs from the current Mp down to 0; e.g. Mp 120 at speed 20 takes 6
            // seconds.
            float time = myselfEntity.Mp / (float)speed;
            var tween = DOTween.To(() =>
            {
                return myselfEntity.Mp;
            }, (float x) =>
            {
                myselfEntity.Mp = (int)x;
                OnChangeMp(x);
            }, 0, time)
            .SetEase(Ease.Linear)
            .SetId(m_reduceMpTween);
            // The shared empty callback is assigned once and reused by every drain tween.
            if (crs == null)
            {
                crs = csp;
            }
            tween.OnComplete(crs);

        }

        private void RefreshRentDriveUI()
        {
            if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().IsRentVehicle)
            {
                return;
            }

            // Remaining time is the rental end minus the current Unix time; a past end is clamped
            // to 0, showing 00:00:00.
            float time = TSingleton<ProxyManager>.GetInstance().GetProxyByType<OceanProxy>().RentVehicleTime - Utils.GetCurrentUnixTime();
            if (time < 0)
            {
                time = 0;
            }
            var timeSpan = new TimeSpan(0, 0, (int)time);
            // e.g. 3725 seconds formats as 01:02:05; both the running and stopped labels get the
            // same text.
            string timeSting = string.Format("{0:00}:{1:00}:{2:00}", timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
            this.m_deviceTimeText.text = timeSting;
            this.m_stopDeviceTimeText.text = timeSting;
        }

        /// <summary>
        ///  设置当前船在手机上时间显示
        /// </summary>
        /// <param name="state"></param>
        private void __SetDeviceTimeState(bool state)
        {
            this.m_stopDeviceTimeText.transform.parent.gameObject.SetActive(state);
        }

        private void ForbiddengClick(bool isForbiddeng)
        {
            m_forbiddengImg.gameObject.SetActive(isForbiddeng);
        }

        private void ActiveGuideControl(bool needControl = false)
        {
            if (needControl)
            {
                // Guide mode makes the blocking image a joystick area and lets the ETC canvas sort
                // above others; the else branch undoes both and hides the move-rotate guide child
                // if active.
                AddJoystickArea(m_forbiddengImg.gameObject);
                m_etcRootCanvas.overrideSorting = true;
            }
            else
            {
                Transform moveGuide = Transform.Find(proxy.GuideEventType.GUIDE_MOVE_ROTATE.ToString());
                if (moveGuide != null && moveGuide.gameObject.activeSelf)
                {
                    moveGuide.gameObject.SetActive(false);
                }
                RemoveJoystickArea(m_forbiddengImg.gameObject);
                m_etcRootCanvas.overrideSorting = false;                
            }
        }

        private void AddJoystickArea(GameObject go)
        {
            // Skips adding when an ETCArea already exists, so repeated calls leave a single
            // component.
            ETCArea area = go.GetComponent<ETCArea>();
            if (area != null)
            {
                return;
            }
            go.AddComponent<ETCArea>();
        }

        private void RemoveJoystickArea(GameObject go)
        {
            ETCArea area = go.GetComponent<ETCArea>();
            if (area == null)
            {
                return;
            }
            // Unity destroys the component at the end of the frame, so it is still found by
            // GetComponent until then.
            GameObject.Destroy(area);
        }

        private void SetJoysticActive(bool isActive)
        {
            // Both the joystick and the move button are switched by their GameObject names, so
            // those names must match what ETCInput registered.
            ETCInput.SetControlActivated(m_moveJoystick.name, isActive);
            ETCInput.SetControlActivated(m_moveBtn.name, isActive);
        }

        private void DelMpTimer()
        {
            // Passing false kills without completing, so neither tween's OnComplete runs and the
            // stamina group keeps its current visibility.
            DOTween.Kill(m_reduceMpTween, false);
            DOTween.Kill(m_recoverMpTween, false);
        }

        private void OnBroadcastCurTopUIPanel(PanelType panel)
        {
            // True only while this panel is topmost; OnPlayerRentVehicleOver reads it.
            m_bContinueGuide = panel == PanelType.OceanPanel ? true : false;
        }

        private void ClearGarbage()
        {
            // Pausing and resetting scale and rotation leaves the rubbish button at rest, with its
            // effect hidden.
            m_rubbishBtnTween2.DOPause();
            m_rubbishBtnTween2.transform.localScale = Vector3.one;
            m_rubbishBtnTween2.transform.localEulerAngles = Vector3.zero;
            m_rubbishBtnEffect.SetActive(false);
        }

        private void OnPlayerRentVehicleOver()
        {
            if(m_bContinueGuide)
            {
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(292000), TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(292000));
                TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(200014));
            }
        }

        #region 还原礼包数据
        private void GiftDataUpdate()
        {
        }

        private void GiftInvalid()
        {
        }
        #endregion

        #region 垃圾收集系统

        private void OnCollectGarbage(GarbageItem item)
        {
            GarbageProxy garbageProx = TSingleton<ProxyManager>.GetInstance().GetProxyByType<GarbageProxy>();

            var config = ExcelParser.DataMgrBase<GlobalconfigMgr>.instance.GetDataById(40009);
            // Value1 of config 40009 caps the number of collected items; at or above the cap only
            // a voice line plays and nothing is collected.
            if (garbageProx.garbageList.Count >= config.Value1)
            {
                string voiceName = TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(277000);
                string voiceAssetBundel = TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(277000);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlaySpeakSound", voiceName, voiceAssetBundel);
                return;
            }
            m_rubbishMask.gameObject.SetActive(true);
            var ownerCamera = OceanWorldManager.GetInstance().GetOceanCameraComponent();
            // The item's world position goes to screen space through the ocean camera, then onto
            // the UI canvas plane, so the icon appears over the item.
            var screenPos = ownerCamera.WorldToScreenPoint(item.transform.position);
            Vector3 v3;
            RectTransformUtility.ScreenPointToWorldPointInRectangle(m_uiCanvas.transform as RectTransform, screenPos, m_uiCanvas.worldCamera, out v3);
            m_rubbish01.transform.position = v3;
            // The sprite load and the voice load run independently; the icon rises when its sprite
            // arrives, and the fly-out waits for the voice clip.
            LoadRubbishTextrue(item.garbageId);
            PlayRubbishSounds(item.garbageId);
        }

        private void PlayRubbishSounds(int id)
        {
            var rubbish = ExcelParser.DataMgrBase<Rubbish_CNMgr>.instance.GetDataById(id);
            string voiceName = rubbish.RubbishVoice + ".ogg";
            string abName = rubbish.AbName;
            int key = (rubbish.RubbishType + 270) * 1000;
            var languageVoiceBundle = TSingleton<LocalizationConfig>.GetInstance().GetVoiceAssetBundelWithLanguage(key);
            var voiceFileName = TSingleton<LocalizationConfig>.GetInstance().GetVoiceNameWithLanguage(key) + ".ogg";

            var rm = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            rm.LoadAssetAsync<AudioClip>(voiceName, abName, (clip) =>
            {   
                // If the clip fails to load nothing plays and RubbishFly is never scheduled.
                if (clip != null)
                {
                    m_audioSource.clip = clip;
                    m_audioSource.volume = 1;
                    m_audioSource.loop = false;
                    m_audioSource.Play();

                    // clip.length is in seconds; times 1000 gives e.g. 2500 for a 2.5-second clip,
                    // the delay after which RubbishFly runs.
                    TimerHeap.AddTimer((uint)(clip.length * 1000), 0, () =>
                    {
                        RubbishFly();
                    });
                }
            });
        }

        private void LoadRubbishTextrue(int garbageId)
        {
            string rubbishImageName = garbageId + ".png";
            var rm = TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance();
            rm.LoadAssetAsync<Sprite>(rubbishImageName, "maps_tropic01_icon_garbage", (s) =>
            {
                // Both rubbish images get the same sprite, and only m_rubbish01 is shown and
                // animated here.
                m_rubbish01.sprite = s; m_rubbish02.sprite = s;
                m_rubbish01.gameObject.SetActive(true);
                // With a single waypoint the path is a curve from the current position to (0, 1.5,
                // 0) over 0.8 seconds, easing out.
                var tw = m_rubbish01.transform.DOPath(new Vector3[] { new Vector3(0, 1.5f, 0) }, 0.8f, PathType.CatmullRom, PathMode.Full3D);
                tw.SetEase(Ease.OutQuad);
            });
        }

        #endregion
    }
}
