/*
 * Drives the race camera: Init finds the scene object named "Camera" for shake tweens and
 * asynchronously loads a separate animated camera prefab, kept inactive until needed.
 * PlayCameraEnter shows that prefab and plays an intro clip chosen by the current scene type, then
 * hides it after 6 seconds. PlayReachAni parents it to the main role's object, plays a finish clip
 * and queues a second one 6 seconds later. The animation methods rely on the async load having
 * finished, since m_cameraAnimation stays null until then.
 */
using UnityEngine;
using System;
using Core;
using Common;
using ResourceLoader;
using DG.Tweening;

/// <summary>
/// 摄像机相关
/// </summary>
public class RaceCameraController
{
    private string m_animatorName;
    public Transform m_cameraTrans;
    private Animation m_cameraAnimation;
    public Transform m_cameraAniTrans;
    /// <summary>
    /// Time.time at which the first finish clip's 6-second window ends, set by PlayReachAni.
    /// </summary>
    public float reachAniTime;

    public RaceCameraController()
    {
    }


    #region 职责：初始化摄像机画面
    public void Init()
    {
        //赛车摄像机root
        m_cameraTrans = GameObject.Find("Camera").transform;
        //摄像机动画相关
        LoadCameraModel();
    }
    #endregion

    #region 播放玩家抵达终点动画
    public void PlayReachAni()
    {
        if (m_cameraAnimation == null)
        {
            Debug.LogError("animator == null");
            return;
        }
        MainRoleRacePlayer mainRaceRole = RaceMgr.GetInstance().GetPlayerController().mainRole;

        //跳转到终点的时候
        m_cameraAniTrans.SetParent(mainRaceRole.obj.transform);
        // Resetting the local transform puts the animated camera exactly at the role's origin, so
        // the clip's offsets start from there.
        m_cameraAniTrans.localScale = Vector3.one;
        m_cameraAniTrans.localEulerAngles = new Vector3(0, 0, 0);
        m_cameraAniTrans.localPosition = new Vector3(0, 0, 0);
        m_cameraAniTrans.gameObject.SetActive(true);
        m_cameraAnimation.Play("Camera_end");
        reachAniTime = Time.time + 6f;
        // 6000 is in milliseconds, matching the 6f seconds stored in reachAniTime; the callback
        // resets the transform and queues "Camera_end02" to follow the current clip.
        TimerHeap.AddTimer(6000, 0, delegate ()
        {
            // A destroyed Unity object compares equal to null, so the callback does nothing once
            // the prefab instance is gone.
            if (m_cameraAniTrans == null)
            {
                return;
            }
            m_cameraAniTrans.localScale = Vector3.one;
            m_cameraAniTrans.localEulerAngles = new Vector3(0, 0, 0);
            m_cameraAniTrans.localPosition = new Vector3(0, 0, 0);
            m_cameraAnimation.Play("Camera_end02", AnimationPlayMode.Queue);
        });
    }
    #endregion


    #region 职责：加载摄像机动画prefab
    private void LoadCameraModel()
    {
        ResourceManagerNew rm = TSingleton<ResourceManagerNew>.GetInstance();
        rm.LoadAssetAsync<GameObject>("jiesuan_Camera.prefab", "games_racing01_model_jiesuan_camera", (GameObject obj) =>
        {
            // The instance starts inactive at the origin and is only shown by PlayCameraEnter or
            // PlayReachAni.
            m_cameraAniTrans = GameObject.Instantiate<GameObject>(obj).transform;
            m_cameraAniTrans.gameObject.SetActive(false);
            m_cameraAniTrans.localPosition = Vector3.zero;
            m_cameraAnimation = m_cameraAniTrans.GetComponent<Animation>();
            if (m_cameraAnimation == null)
            {
                Debug.LogError("animator == null");
                return;
            }
        });
    }

    #endregion
    #region 职责：反初始化
    public void UnInit()
    {

    }
    #endregion

    #region 职责：播放摄像机动画
    public void PlayCameraEnter()
    {
        m_cameraAniTrans.gameObject.SetActive(true);
        if (m_cameraAnimation == null)
        {
            Debug.LogError("animator == null");
            return;
        }

        // Race plays "Camera_Start02" and Race2 plays "Camera_Start"; any other scene plays no
        // clip, but the hide timer is still scheduled.
        if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Race)
        {
            m_cameraAnimation.Play("Camera_Start02");
        }
        else if (CustomScenesManager.GetInstance().CurGameScene == GameSceneType.Race2)
        {
            m_cameraAnimation.Play("Camera_Start");
        }

        TimerHeap.AddTimer(6000, 0, delegate ()
        {
            m_cameraAniTrans.localScale = Vector3.one;
            m_cameraAniTrans.localEulerAngles = new Vector3(0, 0, 0);
            m_cameraAniTrans.localPosition = new Vector3(0, 0, 0);
            m_cameraAniTrans.gameObject.SetActive(false);
        });
    }

    public void CloseAnim()
    {
        m_cameraAniTrans.gameObject.SetActive(false);
    }
    #endregion

    #region 职责:震动动画

    public void PlayShake(float duration)
    {
        // Strength 0.3, vibrato 10, randomness 90, no snapping, fading out.
        m_cameraTrans.DOShakePosition(duration, 0.3f, 10, 90, false, true);//摄像机震动动画
    }

    /// <summary>
    /// 延时震动 回调
    /// </summary>
    /// <param name="duration">震动时间</param>
    /// <param name="delayed">延时时间</param>
    /// <param name="callbackFun">回调函数</param>
    public void PlayDelayedShake(float duration,float delayed, Action callbackFun = null)
    {
        // The tween to local x = 0 over `delayed` seconds acts as the delay and also slides the
        // camera there; the callback runs before the stronger 1.0 shake starts.
        m_cameraTrans.DOLocalMoveX(0, delayed).SetEase(Ease.Linear).OnComplete(() => {
            if (callbackFun != null)
                callbackFun();
            m_cameraTrans.DOShakePosition(duration, 1f, 10, 90, false, true);
        }); 
    }

    #endregion
}
