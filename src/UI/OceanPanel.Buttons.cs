/*
 * Handles the ocean panel's input: dragging the move button, rotation and move input that set the
 * player entity's motion state and the camera, and the click handlers for the panel's other
 * buttons. Rotation and move input read the entity's CurrentMotionState string and NeedToMove flag
 * to decide whether to steer the entity, orbit the camera or switch states. __OnClickDown sets
 * hasClick and __OnCancelMove only acts once it is set, so a release without a matching press does
 * nothing. Most button handlers record statistics, play audio, stop movement and open a panel
 * through the "ShowUIPanel" event. In console game mode many of them reconnect the network instead
 * and return early.
 */
namespace UI
{
    using Core;
    using DG.Tweening;
    using Entity;
    using ICSharpCode.SharpZipLib.Zip;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using proxy;
    using UnityEngine;
    using Common;
    using UnityEngine.Events;

    public partial class OceanPanel : UIBase
    {
        /// <summary>
        /// Converts the pointer's screen position into local coordinates of m_uiRectTransform,
        /// using the canvas's world camera, and moves the button there if the result lies inside
        /// the drag area.
        /// </summary>
        void OnDragMoveBtn(UnityEngine.EventSystems.PointerEventData eventData){
            // Dragging stays disabled until m_canDragMoveBtn is set; while it is false, drag
            // events are ignored.
            if(this.m_canDragMoveBtn == false) return;
            Vector2 posContent = Vector2.zero;
            // If the conversion fails it returns false, and the button is not moved.
            if(UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(this.m_uiRectTransform,eventData.position,UIManager.GetInstance().Canvas.worldCamera,out posContent)){
                // Subtracting the offset recorded at press time keeps the grab point under the
                // finger, so the button does not snap its center to the pointer.
                Vector3 pos = (Vector3)posContent - this.m_moveBtnClickOffset;
                // An out-of-area position is rejected rather than clamped, so the button keeps its
                // last accepted position and may stop short of the edge.
                if(this.IsInDragArea(pos) == false) return;
                m_moveBtn.transform.localPosition = pos;
            }
        }

        /// <summary>
        /// Treats the drag area as centered on the local origin of pos and shrinks its half-extents
        /// by the button's half-size, so the whole button stays inside. Example: a 400x300 area
        /// with a 100x100 button accepts x in [-150, 150] and y in [-100, 100], so (160, 0) is
        /// rejected.
        /// </summary>
        bool IsInDragArea(Vector2 pos){
            float height = this.m_moveDragAreaRt.rect.height/2f;
            float width = this.m_moveDragAreaRt.rect.width/2f;

            // Both bounds are inclusive, so a button that sits exactly against an edge is still
            // accepted.
            bool isInXArea = (pos.x <= width-this.m_moveBtnRt.rect.width/2f)  &&  (pos.x >=  (-width+this.m_moveBtnRt.rect.width/2f) );
            bool isInYArea = (pos.y <= height-this.m_moveBtnRt.rect.height/2f)  &&  (pos.y >=  (-height+this.m_moveBtnRt.rect.height/2f) );

            // A position is inside only when both axes pass.
            if(isInYArea && isInXArea) return true;
            return false;
        }

        /// <summary>
        /// 头部背景旋转，控制鱼的注视点发生变化
        /// </summary>
        /// <param name="v"></param>
        public void __OnRotation(Vector2 v)
        {
            // Nothing happens without a local player entity, and the guide checks at the end are
            // skipped too.
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            if (myselfEntity != null)
            {
                // When auto-move must be interrupted, the entity re-enters the state that matches
                // its form: Drive while driving, Transform as a fish, otherwise ADJUSTPLAYER. The
                // rotation input is then dropped and guide reporting is skipped.
                if(NeedInterruptAutoMove())
                {
                    if(myselfEntity.IsDriveState)
                    {
                        myselfEntity.ChangeMotionState("Drive");
                    }
                    else if(myselfEntity.IsFish)
                    {
                        myselfEntity.ChangeMotionState("Transform");
                    }
                    else
                    {
                        myselfEntity.ChangeMotionState("ADJUSTPLAYER");
                    }
                    return;
                }
                else
                {
                    // While swimming, input steers the entity only when NeedToMove is set;
                    // otherwise the rotation has no effect.
                    if (myselfEntity.CurrentMotionState == "SWIMMING"
                        || myselfEntity.CurrentMotionState == "SWIMMINGSLOWDOWN")
                    {
                        if (myselfEntity.NeedToMove)
                        {
                            // On the land scene, the camera also orbits with the input. Vertical
                            // input is negated for the entity but passed unchanged to the camera.
                            if (CustomScenesManager.GetInstance().IsOnLandScene())
                            {
                                OceanCameraController cameraController = OceanCameraController.GetInstance();
                                cameraController.ChangeMotionState(CameraStates.RotateWatchTarget);
                                cameraController.UpdateYinput(v.y);
                                cameraController.UpdateXinput(v.x);
                            }
                            myselfEntity.SetLocalRotationHorizontalInput(v.x);
                            myselfEntity.SetLocalRotationVerticalInput(-v.y);
                        }
                    }
                    else if(myselfEntity.CurrentMotionState == "Drive" || myselfEntity.CurrentMotionState == "Transform")
                    {
                        if(myselfEntity.NeedToMove)
                        {
                            myselfEntity.SetLocalRotationHorizontalInput(v.x);
                            myselfEntity.SetLocalRotationVerticalInput(-v.y);
                        }
                        else
                        {
                            myselfEntity.ChangeMotionState("RotateWatchTarget");
                            OceanCameraController cameraController = OceanCameraController.GetInstance();
                            cameraController.ChangeMotionState(CameraStates.RotateWatchTarget);
                            cameraController.UpdateXinput(v.x);
                            cameraController.UpdateYinput(v.y);
                        }
                    }
                    else if (myselfEntity.CurrentMotionState == "IDLE"
                        || myselfEntity.CurrentMotionState == "FLOAT"
                        || myselfEntity.CurrentMotionState == "RotateWatchTarget")
                    {
                        if (myselfEntity.NeedToMove)
                        {
                            myselfEntity.NeedToMove = false;
                        }
                        myselfEntity.ChangeMotionState("RotateWatchTarget");
                        OceanCameraController cameraController = OceanCameraController.GetInstance();
                        cameraController.ChangeMotionState(CameraStates.RotateWatchTarget);
                        cameraController.UpdateXinput(v.x);
                        cameraController.UpdateYinput(v.y);
                    }
                    else if(myselfEntity.CurrentMotionState == "ADJUSTPLAYER")
                    {
                        OceanCameraController cameraController = OceanCameraController.GetInstance();
                        cameraController.ChangeMotionState(CameraStates.RotateWatchTarget);
                        cameraController.UpdateXinput(v.x);
                        cameraController.UpdateYinput(v.y);
                    }
                }

                // The forward-move guide flow is checked first, and a true result ends the method,
                // so the rotate step is never reported in that case.
                if(ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_MOVE_FORWARD))
                {
                    return;
                }
                // The rotate step is reported only while OceanPanel is the top panel, so rotation
                // input received under another panel does not advance the guide.
                if(ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_MOVE_ROTATE) && UIManager.GetInstance().CurTopPanel == PanelType.OceanPanel)
                {
                    EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep",GuideEventType.GUIDE_MOVE_ROTATE);
                }
                
            }
        }

        /// <summary>
        /// Zeroes the camera's X and Y input and the entity's rotation input, but changes no motion
        /// state; an entity in RotateWatchTarget stays there.
        /// </summary>
        public void __OnStopRotation()
        {
            OceanCameraController cameraController = OceanCameraController.GetInstance();
            cameraController.UpdateXinput(0);
            cameraController.UpdateYinput(0);
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            if(myselfEntity != null)
            {
                myselfEntity.SetLocalRotationVerticalInput(0);
                myselfEntity.SetLocalRotationHorizontalInput(0);
            }
        }

        /// <summary>
        /// Only whether value is zero matters. Its size and sign are not used, so any nonzero value
        /// starts the same movement.
        /// </summary>
        public void __OnMove(float value)
        {
            if(value == 0f)
            {
                return;
            }

            // Movement needs a local player entity.
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            if(myselfEntity == null)
            {
                return;
            }
            var currState = myselfEntity.CurrentMotionState;
            // Movement input is ignored during accompanying, transform and drive transitions,
            // automatic hunting and the learn transition.
            if(currState =="Accompany" || currState =="TransitionForTransform" || currState == "TransitionForDrive" || currState == "HuntingAuto" || currState == "HuntingRelease" || currState=="TransitionForLearn")
            {
                return;
            }

            // It is also ignored while hitting the air wall, learning, cancelling drive or
            // transform, and in the guide idle state. None of these states set NeedToMove.
            if(currState == "CrashAriWall" || currState == "Learning" || currState=="TransitionForCancelDrive" || currState == "TransitionForCancelTransform" || currState == "StateGuideIdle")
            {
                return;
            }

            // NeedToMove is set before the state is chosen. __OnRotation reads this flag to steer
            // instead of orbiting the camera, and __OnCancelMove clears it.
            myselfEntity.NeedToMove = true;
            // Leaving RotateWatchTarget goes through AlignPlayer2Camera rather than straight to
            // SWIMMING. Otherwise the state follows the entity's form: Drive, Transform or
            // SWIMMING.
            if (myselfEntity.CurrentMotionState == "RotateWatchTarget")
            {
                myselfEntity.ChangeMotionState("AlignPlayer2Camera");
            }
            else if(myselfEntity.IsDriveState)
            {
                myselfEntity.ChangeMotionState("Drive");
            }
            else if(myselfEntity.IsFish)
            {
                myselfEntity.ChangeMotionState("Transform");
            }
            else
            {
                myselfEntity.ChangeMotionState("SWIMMING");
            }

            // Every accepted move input reports the forward-move guide step when
            // IsSaveFinishGuideFlow is true for it and OceanPanel is on top.
            if(ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_MOVE_FORWARD) && UIManager.GetInstance().CurTopPanel == PanelType.OceanPanel)
            {
                EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep",GuideEventType.GUIDE_MOVE_FORWARD);
            }            
        }

        /// <summary>
        /// Marks the press so a later __OnCancelMove takes effect, and tweens the button up to 1.2
        /// times its scale over 0.2 seconds.
        /// </summary>
        public void __OnClickDown()
        {
            hasClick = true;
            this.m_moveBtn.transform.DOScale(1.2f,0.2f);
        }

        /// <summary>
        /// Ends a move started by a press. It does nothing unless __OnClickDown ran first, which
        /// keeps repeated release events from reapplying.
        /// </summary>
        public void __OnCancelMove()
        {
            if(hasClick == false)
            {
                return;
            }
            // The flag is cleared and the scale restored before any entity check, so the button's
            // look resets even without a player entity.
            hasClick = false;
            this.m_moveBtn.transform.DOScale(1,0.2f);

            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            if (myselfEntity == null)
            {
                return;
            }
            

            // In the guide idle and learning states it returns before NeedToMove is cleared, so
            // the movement flag is left untouched.
            if (myselfEntity.CurrentMotionState == "StateGuideIdle")
            {
                return;
            }
            else if(myselfEntity.CurrentMotionState == "Learning")
            {
                return;
            }


            // NeedToMove is cleared even during a transform or drive transition, but those
            // transitions keep their state and rotation input.
            myselfEntity.NeedToMove = false;
            if(myselfEntity.CurrentMotionState == "TransitionForTransform" || myselfEntity.CurrentMotionState == "TransitionForDrive")
            {
                return;
            }


            // Zeroing the rotation input stops residual steering from __OnRotation after release.
            myselfEntity.SetLocalRotationHorizontalInput(0);
            myselfEntity.SetLocalRotationVerticalInput(0);

            // A driving or transformed entity settles into FLOAT, while a human entity eases out
            // through SWIMMINGSLOWDOWN.
            if (myselfEntity.IsDriveState || myselfEntity.IsFish)
            {
                myselfEntity.ChangeMotionState("FLOAT");
            }
            else
            {
                myselfEntity.ChangeMotionState("SWIMMINGSLOWDOWN");
            }
        }
        

        /// <summary>
        /// Downloads the asset module named by the lowercased enum member names, "maps" and
        /// "tropic02". It logs each progress value and, on success, leaves the ocean panel for a
        /// new game scene.
        /// </summary>
        void __OnClickDownloadMap()
        {
            System.Action<int,long,long> updateCallback = (int arg1,long arg2,long arg3)=>
            {
                 Debug.LogError("downloading:"+ arg1);
            };
            System.Action<bool> onComplete = (bool isFinish)=>
            {
               Debug.LogError("downloading fishnish!:"+ isFinish);
                // A failed download leaves the current panel and scene unchanged.
                if(isFinish == false) return;
                UIData uidata = new UIData();
                // OceanPanel is destroyed before the scene login request is sent, with the ids
                // passed as they are.
                EventDispatcher.TriggerEvent<PanelType>("DestoryUIPanel", PanelType.OceanPanel);
                ProxyManager.GetInstance().GetProxyByType<GameProxy>().OnRequestLoginGameScene(10002,0);

            };
            ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>().DownloadAssetModule(ResourceLoader.ModuleType.Maps.ToString().ToLower(),ResourceLoader.MapType.Tropic02.ToString().ToLower(),updateCallback,onComplete);
        }

        /// <summary>
        /// 点击商城按钮
        /// </summary>
        void __OnClickMallBtn()
        {
            // Movement is stopped before any panel opens, so the character does not keep moving
            // behind the check panel.
            StopMoveImmediately();

            // The shop opens only from this callback. It is passed to ParentCheckPanel as the
            // second data element, after 82, and ParentCheckPanel is left to call it.
            UnityAction makeSurePartCheck = ()=>
            {
                UIData uidata = new UIData();
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ShopPanel,uidata);
            };
            UIData parentCheckUiData = new UIData();
            parentCheckUiData.data = new object[]{82,makeSurePartCheck};
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ParentCheckPanel,parentCheckUiData);
        }

        /// <summary>
        /// 点击小博士教室
        /// </summary>
        void __OnClickKnowledgeSystemBtn()
        {
            //数据统计
            DataStatisticsManager.SetPointData("main_textbook_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            // The UV and PV points are recorded before the console-mode check, so they are counted
            // on every click.
            DataStatisticsManager.SetPointData("main_textbook_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            
            PlayBtnAudio();

            // In console mode the handler reconnects and returns before stopping movement, so the
            // character keeps moving.
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            StopMoveImmediately();
            
            UIData uidata = new UIData();
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.KnowledgeSystemPanel,uidata);
        }


        /// <summary>
        /// Unlike most handlers here, the chat button does not stop movement before the chat panel
        /// opens.
        /// </summary>
        void __OnClickChatBtn()
        {
            PlayBtnAudio();
            PlayCommonSpeekAudio(420005);
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ChatPanel,new UIData());
        }

        /// <summary>
        /// 点击礼物
        /// </summary>
        void __OnClickGiftBtn()
        {
            // The gift panel receives a single false flag in its data array.
            PlayBtnAudio();
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            UIData uidata = new UIData();
            uidata.data = new object[]{false};
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.GiftPanel,uidata);
        }


        /// <summary>
        /// 点击比赛按钮
        /// </summary>
        void __OnClickRaceBtn()
        {
            //数据统计
            DataStatisticsManager.SetPointData("main_competition_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            // Statistics and audio run before any gate, so even blocked clicks are counted.
            DataStatisticsManager.SetPointData("main_competition_uv", PointDataType.UV, InterfaceType.ActiveInterFace);

            PlayBtnAudio();
            PlayCommonSpeekAudio(420003);

            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            GameSceneType curScene = CustomScenesManager.GetInstance().CurGameScene;
            PurchaseProxy purchaseProxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();

            // The race unlock check is keyed by the current scene's enum value cast to int. A
            // locked race goes through the parent check and then to the shop.
            if(purchaseProxy.IsUnlockRace((int)curScene) == false)
            {
                UnityAction makeSurePartCheck = ()=>
                {
                    EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ShopPanel,new UIData());
                };
                UIData parentCheckUiData = new UIData();
                parentCheckUiData.data = new object[]{82,makeSurePartCheck};
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ParentCheckPanel,parentCheckUiData);
                return;
            }

            AssetModuleProxy assetProxy = ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>();
            // Without an asset module proxy the click ends silently.
            if(assetProxy == null) return;
            

            // The games module name is the lowercased enum name, and the race module name is
            // derived from the current map id.
            ResourceLoader.ModuleType moduleType = ResourceLoader.ModuleType.Games;
            string moduleName = moduleType.ToString().ToLower();
            int mapId = OceanWorldManager.GetInstance().MapId;
            string raceName = Utils.GetRaceModuleNameById(mapId);

            AssetModuleStatus status = assetProxy.GetAssetModuleStatus(moduleName,raceName);
            // Any status other than Finish opens the download panel. Its data holds the ModuleType
            // enum itself, not the lowercased string, plus the race module name.
            if(status != AssetModuleStatus.Finish)
            {
                UIData uidata = new UIData();
                uidata.data = new object[]{ResourceLoader.ModuleType.Games,raceName};
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.DownLoadPanel,uidata);
                return;
            }


            // Reached only when the race is unlocked and its module is downloaded.
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            myselfEntity.Jump2Race(true);
        }

        
        /// <summary>
        /// 动物岛点击事件
        /// </summary>
        void OnOceanLandBtnClick()
        {
            // Uses the same unlock and download gates as the race button, but finishes by opening
            // the join panel instead of jumping straight into a race.
            PlayBtnAudio();

            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            GameSceneType curScene = CustomScenesManager.GetInstance().CurGameScene;
            PurchaseProxy purchaseProxy = ProxyManager.GetInstance().GetProxyByType<PurchaseProxy>();
            if(purchaseProxy.IsUnlockRace((int)curScene) == false)
            {
                UnityAction makeSurePartCheck = ()=>
                {
                    EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ShopPanel,new UIData());
                };
                UIData parentCheckUiData = new UIData();
                parentCheckUiData.data = new object[]{82,makeSurePartCheck};
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ParentCheckPanel,parentCheckUiData);
                return;
            }

            AssetModuleProxy assetProxy = ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>();
            if(assetProxy == null) return;
            

            ResourceLoader.ModuleType moduleType = ResourceLoader.ModuleType.Games;
            string moduleName = moduleType.ToString().ToLower();
            int mapId = OceanWorldManager.GetInstance().MapId;
            string raceName = Utils.GetRaceModuleNameById(mapId);
            AssetModuleStatus status = assetProxy.GetAssetModuleStatus(moduleName,raceName);
            if(status != AssetModuleStatus.Finish)
            {
                UIData uidata = new UIData();
                uidata.data = new object[]{ResourceLoader.ModuleType.Games,raceName};
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.DownLoadPanel,uidata);
                return;
            }

            // The join panel opens with a true flag and hides OceanPanel while it is shown.
            UIData uidata1 = new UIData();
            uidata1.needHidePanelList.Add(PanelType.OceanPanel);
            uidata1.data = new object[]{true};
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.JoinRacePanel,uidata1);
        }
        /// <summary>
        /// 点击设置
        /// </summary>
        void __OnClickSettingBtn()
        {
            //数据统计
            DataStatisticsManager.SetPointData("main_set_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            // Settings are reached only through ParentCheckPanel, with data {14, null, true}. No
            // callback is passed here, unlike the mall and purchase flows.
            DataStatisticsManager.SetPointData("main_set_uv", PointDataType.UV, InterfaceType.ActiveInterFace);

            StopMoveImmediately();
            PlayBtnAudio();
            UIData uidata = new UIData();
            uidata.data = new object[]{14,null,true};
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ParentCheckPanel,uidata);
        }

        /// <summary>
        /// 点击购买链接
        /// </summary>
        void __OnClickPurchase()
        {
            //数据统计
            DataStatisticsManager.SetPointData("main_pay_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_pay_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            // Same flow as the mall button, with a third data element, true, added for
            // ParentCheckPanel.
            StopMoveImmediately();

            UnityAction makeSurePartCheck = ()=>
            {
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ShopPanel,new UIData());
            };
            UIData parentCheckUiData = new UIData();
            parentCheckUiData.data = new object[]{82,makeSurePartCheck,true};
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ParentCheckPanel,parentCheckUiData);
        }

        /// <summary>
        /// 点击退出按钮
        /// </summary>
        void __OnClickQuitBtn()
        {
            // Open channels exit through the channel SDK. Otherwise a confirmation panel opens
            // instead of exiting directly.
            if(ChannelConst.IsOpenChannel())
            {
                SdkChanelUnityManager.GetInstance().SdkExit();
            }
            else
            {
                UIData uidata = new UIData();
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.CheckAgainPanel,uidata);
            }
        }

        /// <summary>
        /// 点击活动礼包
        /// </summary>
        void OnClickActivityPackageBtn()
        {
            DataStatisticsManager.SetPointData("main_activity_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_activity_pv", PointDataType.PV, InterfaceType.ActiveInterFace);

            // Statistics are recorded before the console-mode check. Movement is stopped only when
            // the activity panel will actually open.
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            StopMoveImmediately();
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ActivityPanel,new UIData());
        }


        /// <summary>
        /// 点击了头像按钮
        /// </summary>
        void __OnClickPlayerIconButton()
        {
            // Movement is stopped before statistics and the console-mode check, so it stops even
            // when the handler only reconnects.
            StopMoveImmediately();
            DataStatisticsManager.SetPointData("main_person_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_person_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            PlayBtnAudio();
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            UIData uidata = new UIData();

            // The role info panel hides JoinRacePanel while shown but leaves OceanPanel visible.
            uidata.needHidePanelList.Add(PanelType.JoinRacePanel);
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.MainRoleInfoPanel,uidata);
        }



        #region
        /// <summary>
        /// 点击了衣服按钮
        /// </summary>
        void __OnClickClothesBtn()
        {
            DataStatisticsManager.SetPointData("mian_dressup_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_dressup_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            
            PlayBtnAudio();
            PlayCommonSpeekAudio(420004);
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }
            // Audio and the speech clip play before the console-mode gate. The clothes panel opens
            // with the single value 10 in its data.
            StopMoveImmediately();

            UIData uidata = new UIData();
            uidata.data = new object[]{10};
            EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.ClothesPanel,uidata);
        }

        /// <summary>
        /// 点击了大地图按钮
        /// </summary>
        void __OnClickMapBtn()
        {
            //数据统计
            DataStatisticsManager.SetPointData("main_map_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            // Statistics and audio come first in this handler.
            DataStatisticsManager.SetPointData("main_map_pv", PointDataType.PV, InterfaceType.ActiveInterFace);
            PlayBtnAudio();

            //引导 点击大地图
            if(ProxyManager.GetInstance().GetProxyByType<GuideContentProxy>().IsSaveFinishGuideFlow(GuideEventType.GUIDE_SHOW_MAPBUTTON))
            {
                EventDispatcher.TriggerEvent<GuideEventType>("GuideContentProxy.MsgFinishGuideStep",GuideEventType.GUIDE_SHOW_MAPBUTTON);
            }

            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
            }
            else
            {
                // The map panel hides both OceanPanel and JoinRacePanel while it is shown.
                UIData uidata = new UIData();
                uidata.needHidePanelList.Add(PanelType.OceanPanel);
                uidata.needHidePanelList.Add(PanelType.JoinRacePanel);
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.MapPanel,uidata);
            }   
        }

        /// <summary>
        /// Only writes a log line; it changes no state.
        /// </summary>
        void __OnGoBackToMain()
        {
            UnityEngine.Debug.Log("返回房间关闭:");
        }

        /// <summary>
        /// 取消陪游
        /// </summary>
        void __OnCancelAccompany()
        {
            // The player's state UI is refreshed before CancelAccompany runs. The camera is then
            // sent back to watching the local entity through the "ChangeCameraState" event.
            Debug.Log("cancle accompany");
            PlayBtnAudio();
            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            this.__ChangePlayerState(myselfEntity);
            myselfEntity.CancelAccompany();
            EventDispatcher.TriggerEvent<CameraStates,EntityParent>("ChangeCameraState",CameraStates.WatchMyselfEntity,myselfEntity);
        }
        
        /// <summary>
        /// 鱼变回人
        /// </summary>
        void __OnCancelTransform()
        {
            // Turns the fish back into a human. Clicks are blocked with "ForbiddengClick" for the
            // whole animated transition.
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            Debug.Log("cancel transform");
            PlayBtnAudio();
            EventDispatcher.TriggerEvent<bool>("ForbiddengClick", true);

            MyselfEntity myselfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            // Entering TransitionForCancelTransform makes __OnMove ignore movement input until the
            // transition completes.
            myselfEntity.ChangeMotionState("TransitionForCancelTransform");

            // __ChangePlayerState runs once now and again in the completion callback, so the state
            // UI reflects both the transition and the final human state.
            this.__ChangePlayerState(myselfEntity);

            OceanCameraController cameraController = OceanCameraController.GetInstance();
            if(cameraController != null)
            {
                // The camera plays the human-transition view while Fish2Player runs.
                cameraController.ChangeMotionState(CameraStates.TransformToHumanTransition,myselfEntity);
            }
            // When Fish2Player completes, clicks are unblocked and the camera returns to watching
            // the entity. The entity settles into FLOAT and is adjusted.
            myselfEntity.Fish2Player(()=>{
                EventDispatcher.TriggerEvent<bool>("ForbiddengClick", false);
                cameraController.ChangeMotionState(CameraStates.WatchMyselfEntity,myselfEntity);
                myselfEntity.ChangeMotionState("FLOAT");
                myselfEntity.AdjustPlayer();
                this.__ChangePlayerState(myselfEntity);
            });
        }
        /// <summary>
        /// 点击驾车按钮
        /// </summary>
        void __OnClickDriveBtn()
        {
            // Only sends the drive request; no entity or camera state is changed locally here.
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            ProxyManager.GetInstance().GetProxyByType<OceanProxy>().DriveVehicleRequest();
        }

        /// <summary>
        /// 点击小小知识家按钮
        /// </summary>
        void __OnClickKnowledgeBtn()
        {
            //数据统计
            DataStatisticsManager.SetPointData("main_drifter_uv", PointDataType.UV, InterfaceType.ActiveInterFace);
            DataStatisticsManager.SetPointData("main_drifter_pv", PointDataType.PV, InterfaceType.ActiveInterFace);

            // Audio plays before the console-mode gate, so a click in console mode is still heard.
            PlayBtnAudio();
            PlayCommonSpeekAudio(420001);
            if(AppConst.ConsoleGameMode)
            {
                ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                return;
            }

            // The topic module name is the lowercased enum member name, "topics", and the topic is
            // "tropic01".
            ResourceLoader.ModuleType moduleType = ResourceLoader.ModuleType.Topics;
            string moduleName =  moduleType.ToString().ToLower();
            ResourceLoader.MapType mapType = ResourceLoader.MapType.Tropic01;
            string topicName = mapType.ToString().ToLower();
            
            AssetModuleProxy assetProxy = ProxyManager.GetInstance().GetProxyByType<AssetModuleProxy>();
            // If the topic module is not fully downloaded, the download panel opens with the
            // module type and topic name. Otherwise the knowledge main panel opens.
            if(assetProxy.GetAssetModuleStatus(moduleName,topicName) != AssetModuleStatus.Finish)
            {
                if (AppConst.ConsoleGameMode)
                {
                    ProxyManager.GetInstance().GetProxyByType<LoginProxy>().ReconnectNetwork();
                    return;
                }

                UIData uidata = new UIData();
                uidata.data = new object[]{ResourceLoader.ModuleType.Topics,topicName};

                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.DownLoadPanel,uidata);
            }
            else
            {
                // The knowledge main panel hides JoinRacePanel and OceanPanel while it is shown.
                UIData uidata = new UIData();
                uidata.needHidePanelList.Add(PanelType.JoinRacePanel);
                uidata.needHidePanelList.Add(PanelType.OceanPanel);
                // The callback handed to the panel system resets the knowledge button's scale to
                // one.
                uidata.callback = ()=>{
                    
                    this.m_knowledgeBtn.transform.localScale = Vector3.one;
                };
                
                EventDispatcher.TriggerEvent<PanelType,UIData>("ShowUIPanel",PanelType.KnowledgeMainPanel,uidata);
            }
        }

        //改变任务便签
        void ChangeTaskNoteState()
        {
            // Both "taskEff" and "taskImg" must exist under m_taskNormal. Transform.Find returns
            // null for a missing child, and reading .gameObject from it would then throw.
            GameObject taskingEffect = this.m_taskNormal.Find("taskEff").gameObject;
            GameObject taskComplete = this.m_taskNormal.Find("taskImg").gameObject;
            bool isComplete = ProxyManager.GetInstance().GetProxyByType<TaskProxy>().IsAllComplete();

            // Exactly one of the two objects is active: the complete image when every task is
            // done, otherwise the in-progress effect.
            taskComplete.SetActive(isComplete);
            taskingEffect.SetActive(!isComplete);
        }
        #endregion
    }
}
