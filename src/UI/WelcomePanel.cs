/*
 * Plays a language-specific logo video inside a video area fitted to 16:9. Init finds the child
 * components under "Video" and hooks the player's prepare and end events. Show sizes the area,
 * points the player at Logo_CN.mp4 or Logo_EN.mp4 in StreamingAssets and calls Prepare.
 * PrepareCompleted then starts playback, and OnUpdate copies the player's texture onto the
 * RawImage on each frame while it plays. EndReached stops the player after one pass, and Destroy
 * unhooks both events and clears the player reference, so OnUpdate's null check stops the copying.
 */
using System;
using UnityEngine;
using Core;
using UnityEngine.UI;
using UnityEngine.Video;

namespace UI
{
    public class WelcomePanel : UIBase
    {
        /// <summary>
        /// Panel size shrunk to 16:9 in Show and applied to m_screenRect.
        /// </summary>
        private Vector2 m_fullSize;

        //显示区域
        public RectTransform m_screenRect;

        public RawImage m_rawImage;
        public VideoPlayer m_videoPlayer;

        public AudioSource m_audioSource;

        public WelcomePanel()
        {
            LayerType = UILayerType.Normal;
            PanelShowType = UIShowType.Normal;
            AssetBundleName = "maps_tropic01_ui_welcomepanel";
            AssetName = "WelcomePanel.prefab";
            HideNeedDestory = true;
        }

        public override void Init(GameObject go)
        {
            base.Init(go);

            m_screenRect = Transform.Find("Video").GetComponent<RectTransform>();

            m_rawImage = Transform.Find("Video/Capture").GetComponent<RawImage>();
            m_videoPlayer = Transform.Find("Video/VideoPlayer").GetComponent<VideoPlayer>();
            m_audioSource = Transform.Find("Video/VideoPlayer").GetComponent<AudioSource>();

            m_videoPlayer.loopPointReached += EndReached; //添加视频播放完毕回调
            m_videoPlayer.prepareCompleted += PrepareCompleted; //添加视频准备完成回调

            DataStatisticsManager.SetPointData("Logo", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("Logo");
        }

        public override void Destroy()
        {
            base.Destroy();

            // Unhooking uses the cached player, so it has to happen before the field is set to
            // null.
            m_videoPlayer.loopPointReached -= EndReached; //释放视频播放完毕回调
            m_videoPlayer.prepareCompleted -= PrepareCompleted;
            m_videoPlayer = null;
        }

        public override void Show(UIData data, Action showCallback)
        {
            base.Show(data, showCallback);

            DataStatisticsManager.SetPointData("FinishLogo", PointDataType.Guide, InterfaceType.PayInterface);
            YouMengManager.SetGuideData("FinishLogo");

            m_fullSize = Transform.GetComponent<RectTransform>().rect.size;
            // The comparison is exact, so any size that is not exactly 16:9 becomes the largest
            // 16:9 box inside it. For 2000x900, 2000/1.7777778 = 1125 > 900, so the width becomes
            // 900*1.7777778 = 1600. For 1000x900, the width stays and the height becomes 562.5.
            if (m_fullSize.x / m_fullSize.y != 1.7777778f)
            {
                if (m_fullSize.x / 1.7777778f > m_fullSize.y)
                {
                    m_fullSize.x = m_fullSize.y * 1.7777778f;
                }
                else
                {
                    m_fullSize.y = m_fullSize.x / 1.7777778f;
                }
            }
            m_screenRect.sizeDelta = m_fullSize;

            string videofull = string.Empty;
            // Any language other than CN gets the English video.
            if (TSingleton<LocalizationConfig>.GetInstance().GetCurLanguage() == LanguageDefine.CN)
            {
                videofull = Application.streamingAssetsPath + "/Logo_CN.mp4";
            }
            else
            {
                videofull = Application.streamingAssetsPath + "/Logo_EN.mp4";
            }
            m_videoPlayer.isLooping = false; //播放一次
            m_audioSource.Pause();//停止本音频播放
            m_videoPlayer.source = VideoSource.Url;
            m_videoPlayer.url = videofull;
            m_videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;//选择由AudioSource进行视频音频输出
            m_videoPlayer.SetTargetAudioSource(0, m_audioSource);
            m_videoPlayer.targetCamera = TSingletonM<UIManager>.GetInstance().G_Camera;//摄像机
            // Prepare is asynchronous, so playback starts only in PrepareCompleted.
            m_videoPlayer.Prepare();
        }

        public override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);

            if (m_videoPlayer != null && m_videoPlayer.isPlaying)
            {
                // A RawImage that starts inactive is switched on only once playback is running, so
                // it never shows before the player has a texture.
                if (m_rawImage.gameObject.activeSelf == false)
                {
                    m_rawImage.gameObject.SetActive(true);
                }
                m_rawImage.texture = m_videoPlayer.texture;
            }

        }

        public void PrepareCompleted(VideoPlayer vPlayer)
        {
            m_videoPlayer.Play(); //播放
        }


        //视频播放完毕回调
        private void EndReached(VideoPlayer vPlayer)
        {
            // Only the player is stopped; the panel does not hide itself here.
            m_videoPlayer.Stop();
        }
    }
}
