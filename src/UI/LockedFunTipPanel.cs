/*
 * Shows a top-layer tip panel with a close button and an optional QR image, and closes it by
 * raising the "HideUIPanel" event for its own panel type. Init finds the button and image under
 * "QrCodePanel" in the loaded prefab. AddNotify and RemoveNotify pair the key-up listener. Show
 * uses the QR sprite cached on TvInputManager when there is one; otherwise it downloads the sprite
 * and caches it for later shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Core;

namespace UI
{
    public class LockedFunTipPanel : UIBase
    {
        public Button m_quitBtn;
        Image m_imageQr;
        public LockedFunTipPanel()
        {
            this.LayerType = UILayerType.Top;
            this.PanelShowType = UIShowType.Normal;
            this.AssetBundleName = "maps_tropic01_ui_lockedfuntippanel";
            this.AssetName = "LockedFunTipPanel.prefab";
            this.HideNeedDestory = true;
        }
        public override void Init(GameObject go)
        {
            base.Init(go);
            // Show and the download both read m_imageQr, so it has to be found here before they
            // run.
            m_quitBtn = Transform.Find("QrCodePanel/Button").GetComponent<Button>();
            m_quitBtn.onClick.AddListener(this.OnClickClose);
            m_imageQr = Transform.Find("QrCodePanel/ImageQr").GetComponent<Image>();
        }
        public override void Destroy()
        {
            base.Destroy();
        }
        void OnClickClose()
        {
            EventDispatcher.TriggerEvent<PanelType>("HideUIPanel", PanelType.LockedFunTipPanel);
        }

        public override void AddNotify()
        {
            base.AddNotify();
            EventDispatcher.AddEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            EventDispatcher.RemoveEventListener<int>("TvInputKeyUp", TvInputKeyUp);
        }

        private void TvInputKeyUp(int keyCode)
        {
            // Key presses are ignored unless UIManager names this panel as TvNeedTopPanel, so the
            // keys close it only while it is the panel meant to respond.
            if (TSingletonM<UIManager>.GetInstance().TvNeedTopPanel != PanelType.LockedFunTipPanel)
            {
                return;
            }

            // The center, enter and back keys all close the panel, and every other key is ignored.
            if (keyCode == (int)TvKeyCode.keyCenter || keyCode == (int)TvKeyCode.keyEnter || keyCode == (int)TvKeyCode.keyBack)
            {
                OnClickClose();
            }
        }

        public override void Show(UIData data, System.Action showCallback)
        {
            base.Show(data, showCallback);
            if (TSingletonM<TvInputManager>.GetInstance()._IsShowQrCode)
            {
                if (TSingletonM<TvInputManager>.GetInstance().ServerQrCodeImage != null)
                {
                    m_imageQr.sprite = TSingletonM<TvInputManager>.GetInstance().ServerQrCodeImage;
                    m_imageQr.gameObject.SetActive(true);
                }
                else
                {
                    // The coroutine runs on Main, so the download and caching go on even if this
                    // panel hides first.
                    TSingletonM<Main>.GetInstance().StartCoroutine(DownLoadSprite());
                }
            }
        }

        IEnumerator DownLoadSprite()
        {
            // Keeps the image hidden until a downloaded sprite is ready.
            m_imageQr.gameObject.SetActive(false);
            UnityWebRequest wr = new UnityWebRequest(AppConst.LockedQrcodeUrl);
            DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
            wr.downloadHandler = texDl;
            yield return wr.SendWebRequest();

            // Network errors and HTTP error statuses are skipped; only a successful response
            // reaches the texture and sprite step.
            if (!wr.isNetworkError && !wr.isHttpError)
            {
                Texture2D tex = new Texture2D(230, 230);
                tex = texDl.texture;
                // The sprite covers the whole downloaded texture with a centered pivot, whatever
                // size the server returns.
                Sprite spr = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                // Caching the sprite here lets the next Show skip the download.
                TSingletonM<TvInputManager>.GetInstance().ServerQrCodeImage = spr;
                if (m_imageQr != null)
                {
                    m_imageQr.sprite = spr;
                    m_imageQr.gameObject.SetActive(true);
                }
                tex = null;
                yield return null;
            }
        }

        public override void Hide()
        {
            base.Hide();
            // With the reference cleared, a download that finishes after Hide only updates the
            // cache and leaves the image alone.
            m_imageQr = null;
        }
    }
}
