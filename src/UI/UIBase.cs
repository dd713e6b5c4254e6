/*
 * Base class for the panels that UIManager creates, loads and shows. A panel object exists before
 * its asset does. Init binds the loaded GameObject and Transform and calls AddNotify. Show
 * activates the object, runs EnterAnimation and then the show callback. Hide only deactivates the
 * object. Destroy asks UIManager to unload the panel's asset bundle, destroys the object and calls
 * RemoveNotify. The remaining virtual members are empty hooks that subclasses override, and the
 * helpers find child Text and Button components by path and scale a view to the screen aspect
 * ratio.
 */
using Core;
using DG.Tweening;
using System;
using UI;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    public class UIBase : IUIBase, IUIAnimation
    {
        private UIShowType panelShowType;

        private UILayerType layerType;

        private string assetName = string.Empty;
        private string assetBundleName = string.Empty;

        /// <summary>
        /// When true, UIManager's hide path destroys this panel and drops it from its cache instead
        /// of only deactivating it.
        /// </summary>
        private bool hideNeedDestory;

        private GameObject gameObject = null;

        /// <summary>
        /// Null until Init runs. The sibling-order methods below quietly do nothing while it is
        /// null.
        /// </summary>
        public Transform transform = null;
        
        private int curLayerValue;

        // 显示回调
        protected Action showCallback;
        // 关闭回调
        protected Action closeCallback;
        


        public UIShowType PanelShowType
        {
            get { return panelShowType; }
            set { panelShowType = value; }
        }
        
        public UILayerType LayerType
        {
            get { return layerType; }
            set { layerType = value; }
        }

        public string AssetName
        {
            get { return assetName; }
            set { assetName = value; }
        }

        public string AssetBundleName
        {
            get { return assetBundleName; }
            set { assetBundleName = value; }
        }

        public int CurLayerValue { get => curLayerValue; set => curLayerValue = value; }
        protected GameObject GameObject { get => gameObject;set => gameObject = value; }
        protected Transform Transform { get => transform;set => transform = value; }

        public bool HideNeedDestory
        {
            get => hideNeedDestory;
            set { hideNeedDestory = value; }
        }

        #region 加载
        /// <summary>
        /// Init calls this after the GameObject is bound. Destroy calls RemoveNotify every time,
        /// even when no GameObject remains, so subclasses should pair their registrations across
        /// these two hooks.
        /// </summary>
        public virtual void AddNotify()
        {
        }

        public virtual void RemoveNotify()
        {
        }
        #endregion
        #region 动画相关
        public virtual void ResetAnimation()
        {
        }
        /// <summary>
        /// UIManager calls this once per frame with Time.deltaTime for every panel in its shown
        /// list.
        /// </summary>
        public virtual void OnUpdate(float deltaTime)
        {
        }
        public virtual void LateUpdate()
        {
        }
        /// <summary>
        /// Show passes null for onComplete, so overrides must accept a null callback.
        /// </summary>
        public virtual void EnterAnimation(Action onComplete)
        {
        }
        public virtual void LeaveAnimation(Action onComplete)
        {
        }
        #endregion


        #region 显示/隐藏/深度

        /// <summary>
        /// 显示UI
        /// <param name="data">需传递的参数</param>
        /// <param name="showCallback">显示的回调</param>
        /// </summary>
        public virtual void Show(UIData data, Action showCallback)
        {
            this.showCallback = showCallback;
            // With no GameObject bound, activation and the enter animation are skipped, but the
            // stored callback below still runs.
            if (this.gameObject != null)
            {
                gameObject.SetActive(true);
                // 播放入场动画
                EnterAnimation(null);
            }
            // 回调
            if(this.showCallback != null)
            {
                this.showCallback();
            }
        }

        /// <summary>
        /// 隐藏UI
        /// </summary>
        public virtual void Hide()
        {
            if (gameObject != null)
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置显示层级
        /// </summary>
        /// <param name="value"> 层级</param>
        public virtual void SetDepth(int value)
        {
            if (transform != null)
            {
                // UIManager passes its per-layer counter here for newly loaded panels, so the
                // value is an index among the children of the layer root.
                transform.SetSiblingIndex(value);
            }
        }

        /// <summary>
        /// 设置显示层级为最后一位 (最上层)
        /// </summary>
        public virtual void SetAsLastSibling()
        {
            if (transform != null)
            {
                transform.SetAsLastSibling();
            }
        }
        /// <summary>
        /// 设置显示层级为第一位(最下层)
        /// </summary>
        public virtual void SetAsFirstSibling()
        {
            if (transform != null)
            {
                transform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public virtual void Destroy()
        {
            if (gameObject != null)
            {
                // UIManager only schedules this unload to run one second later, so it happens
                // after Unity's end-of-frame Object.Destroy below. Because this whole block is
                // guarded by the null check, a second Destroy call unloads nothing.
                TSingletonM<UIManager>.GetInstance().UnloadAssetByAssetBundleNameForTV(this.assetBundleName);
                UnityEngine.Object.Destroy(this.gameObject);
                this.gameObject = null;
            }
            this.RemoveNotify();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="go">UI gameObject</param>
        public virtual void Init(GameObject go)
        {
            this.gameObject = go;
            // The argument is dereferenced without a check, so go must not be null. UIManager only
            // calls this with a successfully loaded object.
            this.transform = go.transform;
            this.AddNotify();
        }

        /// <summary>
        /// 当前UI是否激活
        /// </summary>
        /// <returns>是否激活</returns>
        public virtual bool GetActiveSelf()
        {
            if (this.gameObject != null)
            {
                return this.gameObject.activeSelf;
            }
            return false;
        }

        /// <summary>
        /// 获取深度
        /// </summary>
        /// <returns></returns>
        public int GetDepth()
        {
            // Reads the sibling index directly, so it needs a bound GameObject. UIManager uses it
            // to rank panels of the same layer when choosing the top panel.
            return gameObject.transform.GetSiblingIndex();
        }
        #endregion

        #region 辅助方法
        public virtual void BtnScale(Button btn, float time, TweenCallback callBack = null)
        {
            // Snaps the button to 0.8 scale and tweens it linearly back to 1 over 0.6 seconds,
            // then invokes callBack if one is given.
            btn.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            btn.transform.DOScale(Vector3.one, 0.6f).SetEase(Ease.Linear).OnComplete(callBack);
        }

        public void RefreshViewScale(Transform viewTrans)
        {
            viewTrans.localScale = Vector3.one * GetViewScale();
        }//根据分辨率获取缩放系数 


        public float GetViewScale()
        {
            float maxScale = 1f; // 最大缩放比例
            float minScale = 0.75f;
            float minRate = 4 * 1.0f / 3; // 4/3 是最小的屏幕比例
            float maxRate = 16 * 1.0f / 9.0f;
            float deltaScale = maxScale - minScale;
            float deltaRate = maxRate - minRate;
            float sceenRate = Screen.width * 1.0f / Screen.height;
            // Between 4:3 and 16:9 the scale rises linearly from 0.75 to 1. For example, a 16:10
            // screen has rate 1.6, so 1 - 0.25 * (1.778 - 1.6) / 0.444 gives 0.9. Any rate below
            // 4:3, or 16:9 and wider, returns 1.
            if (sceenRate >= minRate && sceenRate < maxRate)
            {
                return 1.0f - deltaScale * (maxRate - sceenRate) / deltaRate;
            }
            else
            {
                return 1.0f;
            }
        }

        public Text GetChildText(string childName)
        {
            if (string.IsNullOrEmpty(childName))
            {
                Debug.LogError("对象不能为空");
                return null;
            }

            // Find takes a path relative to this panel's Transform. A missing child or a missing
            // Text returns null without a log; only an empty name is logged.
            Transform childTran = Transform.Find(childName);
            if (!childTran)
            {
                return null;
            }

            Text label = childTran.GetComponent<Text>();
            if (!label)
            {
                return null;
            }
            return label;
        }

        public void SetText(Text obj, string text)
        {
            if (!obj)
            {
                return;
            }
            // Null or empty text is written as an empty string, so the label is cleared rather
            // than left unchanged.
            if (string.IsNullOrEmpty(text))
            {
                text = string.Empty;
            }
            obj.text = text;
        }

        public void SetChildText(string childName, string text)
        {
            Text label = GetChildText(childName);
            SetText(label, text);
        }

        public void SetChildClick(string childName, UnityEngine.Events.UnityAction handler)
        {
            if (handler == null)
            {
                Debug.LogError("回调事件不能为空");
                return;
            }
            if (string.IsNullOrEmpty(childName))
            {
                Debug.LogError("对象不能为空");
                return;
            }
            // The null-conditional makes a missing child and a child without a Button fall into
            // the same logged error. Each call adds another listener, so registering twice runs
            // the handler twice.
            Button btn = Transform.Find(childName)?.GetComponent<Button>();
            if (btn == null)
            {
                Debug.LogError("目标组件不存在按钮事件 --> " + childName);
                return;
            }
            btn.onClick.AddListener(handler);
        }
        #endregion


    }
}
