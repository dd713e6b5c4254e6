/*
 * Runs a connect-the-dots puzzle on a UI panel: points are built from the children of
 * "PointContainer", and the player links them in index order by clicking or by dragging across
 * them. Init parses each child's name into a ConnectStarData, registers it by index and starts
 * loading the line prefab. The pointer handlers advance m_curIdx, and UpdateCurrentIndex draws a
 * fixed segment from the previous point. While a drag is live, Update stretches a loose line from
 * the current point to the pointer. When the last index is reached, __CheckFinish reveals the
 * picture, plays its effects and raises the finish event on a timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Core;
using UI;
using ResourceLoader;
using UnityEngine.UI;

namespace ConnectStar
{
    public class ConnectStarController
    {   
        /// <summary>
        /// Point kinds; the enum names must match the first part of each point's object name,
        /// because Init parses them with Enum.Parse.
        /// </summary>
        public enum ConnectStarItemType
        {
            Number = 0,
            Letter = 1,
        }

        private Transform m_root = null;

        private Transform m_resultImg = null;

        private RectTransform m_itemRootRectTran;

        /// <summary>
        /// Index of the last point connected; 0 means nothing has been selected yet, and valid
        /// points start at 1.
        /// </summary>
        private int m_curIdx = 0;

        /// <summary>
        /// 当前连线拖拽的手指
        /// </summary>
        private int m_fingerId = -1;

        /// <summary>
        /// 存储点击过的连线实例
        /// </summary>
        private Dictionary<int, ConnectStarItem> m_itemDic = new Dictionary<int, ConnectStarItem>();

        /// <summary>
        /// Never reassigned here, so every item receives Number through InitItem whatever type its
        /// own name gives.
        /// </summary>
        private ConnectStarItemType m_connectStarItemType = ConnectStarItemType.Number;

        /// <summary>
        /// 预设
        /// </summary>
        private GameObject m_connectLinePrefab = null;

        /// <summary>
        /// 能动的那根线
        /// </summary>
        private GameObject m_endLine = null;

        /// <summary>
        /// 数字特效
        /// </summary>
        private GameObject m_starNumberEffect = null;

        /// <summary>
        /// 完成示例图的特效
        /// </summary>
        private GameObject m_starFinishEffect = null;

        /// <summary>
        /// 是否加载预设完成
        /// </summary>
        private bool m_initFinish = false;

        /// <summary>
        /// 是否达到可以播放完成条件
        /// </summary>
        private bool m_playFinish = false;

        /// <summary>
        /// TimerHeap id of the pending finish event; 0 means none is scheduled, and Release uses
        /// that to decide whether to cancel it.
        /// </summary>
        private uint m_finishTimer = 0;

        /// <summary>
        /// TimerHeap id of the fade started by HideNumberAndLine; the fade's callback zeroes it
        /// once the alpha reaches 0.
        /// </summary>
        private uint m_hideNumberTimer = 0;

        /// <summary>
        /// 特效AB包名
        /// </summary>
        private const string effectStarNumberAbName = "maps_tropic01_effect_star_number";

        /// <summary>
        /// 特效名称
        /// </summary>
        private const string effectStarNumberName = "star_number.prefab";

        /// <summary>
        /// 特效AB包名
        /// </summary>
        private const string effectStarFinishAbName = "maps_tropic01_effect_puzzle_complete_new";

        /// <summary>
        /// 特效名称
        /// </summary>
        private const string effectStarFinishName = "puzzle_complete_new.prefab";

        /// <summary>
        /// AB包名
        /// </summary>
        private const string abName = "maps_tropic01_ui_connectstarline";
       
        /// <summary>
        /// AB包中的资源路径
        /// </summary>
        private const string assetName = "connectstarline.prefab";

        /// <summary>
        /// True while the player is drawing from the current point; Update draws the loose line
        /// only then, and OnPointEnterHandler ignores points otherwise.
        /// </summary>
        private bool m_beginDragLine = false;

        /// <summary>
        /// 线的颜色
        /// </summary>
        private Color LineColor = new Color(244.0f / 255.0f, 238.0f / 255.0f, 67.0f / 255.0f, 1.0f);

        /// <summary>
        /// Same hue as LineColor at half alpha; OnPointerExitHandler puts the loose line back to
        /// this after an error tint.
        /// </summary>
        private Color EndLineColor = new Color(244.0f / 255.0f, 238.0f / 255.0f, 67.0f / 255.0f, 0.5f);

        /// <summary>
        /// Red tint applied to the loose line when the pointer enters a point that is out of order.
        /// </summary>
        private Color ErrorLineColor = new Color(249.0f / 255.0f, 63.0f / 255.0f, 55.0f / 255.0f, 0.5f);

        private Color ErrorStarColor = new Color(249.0f / 255.0f, 63.0f / 255.0f, 55.0f / 255.0f, 0.5f);


        public ConnectStarController()
        {

        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="root"></param>
        public void Init(Transform root)
        {
            // Items from a previous round are released before the new container is scanned, so the
            // same controller can be reused with another root.
            foreach(var item in m_itemDic)
            {
                if(item.Value != null)
                {
                    item.Value.Release();
                }
            }
            m_itemDic.Clear();
            // The last round's moving line sits in that round's point container; a new one is made.
            m_endLine = null;

            m_initFinish = false;
            m_playFinish = false;
            m_root = root;

            //示例图
            m_resultImg = m_root.Find("Source/Image");

            //点击项容器
            var pointContainer = m_root.Find("PointContainer");
            // Line geometry is computed in this rect's local space, so anchoredPositions of points
            // and lines must share this parent.
            m_itemRootRectTran = pointContainer.GetComponent<RectTransform>();
            foreach (Transform itemTran in pointContainer)
            {
                ConnectStarData connectStarData = new ConnectStarData();
                // Each child must be named Type_Content_Index, for example Number_3_3; a name with
                // fewer than three parts, an unknown type or a non-numeric index throws here.
                string[] name = itemTran.name.Split('_');
                ConnectStarItemType connectStarItemType = (ConnectStarItemType)Enum.Parse(typeof(ConnectStarItemType), name[0]); //类型
                string showContent = name[1];//显示内容
                int index = int.Parse(name[2]);//顺序
                

                connectStarData.connectStarItemType = connectStarItemType;
                connectStarData.showContent = showContent;
                connectStarData.index = index;

                ConnectStarItem connectStarItem = itemTran.transform.GetComponent<ConnectStarItem>();
                if(connectStarItem == null)
                {
                    connectStarItem = itemTran.gameObject.AddComponent<ConnectStarItem>();
                }
                // Passes the controller's m_connectStarItemType, not the type parsed from the
                // name, which travels inside connectStarData.
                connectStarItem.InitItem(this, itemTran, connectStarData, m_connectStarItemType);
                if (connectStarData.index == 1)
                {
                    //第一个点播放晃动
                    connectStarItem.PlayShake();
                }
                // Indexes must be unique (Add throws on a duplicate) and should run 1..N without
                // gaps, because __CheckFinish treats reaching Count as completion. With points 1
                // to 5, Count is 5 and the puzzle ends on reaching 5.
                m_itemDic.Add(index, connectStarItem);
            }            

            m_curIdx = 0;

            //隐藏示例图
            m_resultImg.gameObject.SetActive(false);
            // Line prefab loading may finish asynchronously; IsInitFinish reports when it is
            // ready.
            __InitStarLine();
        }

        public void Update()
        {
            // Outside a drag, the loose line is hidden every frame rather than destroyed, so it
            // can be reused.
            if(m_beginDragLine == false)
            {
                if(m_endLine != null && m_endLine.activeSelf)
                {
                    m_endLine.SetActive(false);
                }
                return;
            }

            bool isDrag = false;
            Touch[] touches = Input.touches;
            // The drag lives only while Input.touches still reports the finger recorded in
            // m_fingerId; when no such touch exists, the drag state is cleared on this frame.
            foreach (var touch in touches)
            {
                if (touch.fingerId == m_fingerId)
                {
                    isDrag = true;
                    break;
                }
            }

            if (isDrag == false)
            {
                m_fingerId = -1;
                m_beginDragLine = false;
                return;
            }

            // The loose line is drawn only after a first point is chosen and before the last is
            // reached; once m_curIdx equals Count, there is nothing left to connect to.
            if (m_curIdx >= 1 && m_curIdx < m_itemDic.Count)
            {
                Camera camera = TSingletonM<UIManager>.GetInstance().G_Camera;
                Vector2 localPoint = new Vector2();
                //转换成相对m_itemRootRectTran的坐标
                RectTransformUtility.ScreenPointToLocalPointInRectangle(m_itemRootRectTran, Input.mousePosition, camera, out localPoint);//将鼠标当前屏幕坐标转换为相对panle的坐标

                // Created lazily on the first drag frame, because m_connectLinePrefab may still be
                // loading when Init returns.
                if (m_endLine == null)
                {
                    m_endLine = GameObject.Instantiate(m_connectLinePrefab);
                    m_endLine.name = "Line_end";
                    // Put under the point container, the same space its geometry is computed in.
                    m_endLine.transform.SetParent(m_itemRootRectTran);
                    m_endLine.transform.localScale = Vector3.one;
                    m_endLine.transform.localPosition = Vector3.zero;
                }
                m_endLine.SetActive(true);

                // Vector from the current point to the pointer. With the point at (0,0) and the
                // pointer at (30,40), delPos is (30,40), so the line is 50 long, centred at
                // (15,20), and turned about 53 degrees from the x axis.
                Vector2 delPos = localPoint - m_itemDic[m_curIdx].GetComponent<RectTransform>().anchoredPosition;

                //调整Image大小          
                RectTransform temp = m_endLine.GetComponent<RectTransform>();
                //获取MoveLine的两个终点的位置，也就是鼠标点击位置与原点位置，
                //将两个坐标的x值求出来，作为MoveLine.Image的sizeDelta.x大小，
                //两个坐标的y值求出来，作为MoveLine.Image的sizeDelta.y大小，所求出来的向量大小为MoveLine.Image的斜边的长度：
                temp.sizeDelta = new Vector2(delPos.magnitude, temp.sizeDelta.y);
                //设置位置
                Vector2 targetPos = m_itemDic[m_curIdx].GetComponent<RectTransform>().anchoredPosition + delPos / 2;
                temp.anchoredPosition = targetPos;
                // First sibling is drawn first by Unity UI, so the line stays behind the point
                // images.
                temp.SetAsFirstSibling();

                //设置转向
                Quaternion q = Quaternion.FromToRotation(Vector3.right, delPos.normalized);
                m_endLine.transform.localRotation = q;
            }
            else
            {
                if(m_endLine != null && m_endLine.activeSelf)
                {
                    m_endLine.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 释放
        /// </summary>
        public void Release()
        {
            // Pending timers are cancelled so their callbacks don't run against a released panel.
            if(m_finishTimer != 0)
            {
                TimerHeap.DelTimer(m_finishTimer);
                m_finishTimer = 0;
            }

            if(m_hideNumberTimer != 0)
            {
                TimerHeap.DelTimer(m_hideNumberTimer);
                m_hideNumberTimer = 0;
            }

            // Only the reference is dropped; the next Init or drag creates a fresh loose line.
            m_endLine = null;
            foreach (var item in m_itemDic)
            {
                if(item.Value != null)
                {
                    item.Value.Release();
                }
            }
            m_itemDic.Clear();
        }

        /// <summary>
        /// 拉取线
        /// </summary>
        private void __InitStarLine()
        {
            // The prefab is kept across rounds, so only the first Init loads it.
            if(m_connectLinePrefab != null)
            {
                m_initFinish = true;
                return;
            }

            System.Action<GameObject> loadFinish = delegate (GameObject prefab) {
                if (prefab == null)
                {
                    Debug.LogError(string.Format("找不到预设->{0},{1}", abName, assetName));
                    return;
                }

                Image image = prefab.GetComponent<Image>();
                // Sizes the prefab's Image to its sprite. Line code later keeps this height and
                // replaces only the width with each segment's length.
                image.SetNativeSize();

                m_connectLinePrefab = prefab;
                m_initFinish = true;
            };
            TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(assetName, abName, loadFinish);
        }

        /// <summary>
        /// 是否初始化预设完成
        /// </summary>
        /// <returns></returns>
        public bool IsInitFinish()
        {
            return m_initFinish;
        }

        /// <summary>
        /// 获取当前下标
        /// </summary>
        /// <returns></returns>
        public int GetCurrentIndex()
        {
            return m_curIdx;
        }

        public void HideNumberAndLine()
        {
            // Repeating TimerHeap callback that fades the whole point container and blocks input
            // on it. Each tick subtracts deltaTime*5 from the alpha: at a deltaTime of 0.02, alpha
            // drops by 0.1, so it reaches 0 after about ten ticks. It is then clamped and the
            // timer deletes itself.
            m_hideNumberTimer = TimerHeap.AddTimer(200, 200, delegate ()
            {
                CanvasGroup canvasGroup = m_itemRootRectTran.GetComponent<CanvasGroup>();
                if (canvasGroup == null)
                    canvasGroup = m_itemRootRectTran.gameObject.AddComponent<CanvasGroup>();

                canvasGroup.blocksRaycasts = false;
                canvasGroup.interactable = false;
                float alpha = canvasGroup.alpha - Time.deltaTime * 5;
                alpha = alpha < 0 ? 0 : alpha;
                canvasGroup.alpha = alpha;
                if (alpha <= 0)
                {
                    TimerHeap.DelTimer(m_hideNumberTimer);
                    m_hideNumberTimer = 0;
                }
            });
        }

        /// <summary>
        /// 更新当前下标
        /// </summary>
        /// <param name="selectIdx"></param>
        public void UpdateCurrentIndex(int selectIdx)
        {
            ConnectStarItem connectStarItem = null;
            // Effects and sounds play only for an index that exists; m_curIdx is still set below
            // even if the lookup fails.
            if(m_itemDic.TryGetValue(selectIdx, out connectStarItem))
            {
                connectStarItem.StopShake();

                AudioFilesBean dataById = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(164002);
                string assetName = dataById.AudioName + ".ogg";
                string abName = dataById.AbName;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", assetName, abName);
                AudioFilesBean dataById1 = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(164001);
                // The table entry's bundle and audio names are format templates filled with the
                // point index, so each number plays its own clip.
                string otherAbName = string.Format(dataById1.AbName, selectIdx);
                string otherAssetName = string.Format(dataById1.AudioName + ".ogg", selectIdx);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", otherAssetName, otherAbName);
                //数字特效
                if (m_starNumberEffect == null)
                {
                    System.Action<GameObject> loadFinish = delegate (GameObject prefab) {
                        if (prefab == null)
                        {
                            Debug.LogError(string.Format("找不到预设->{0},{1}", abName, assetName));
                            return;
                        }

                        m_starNumberEffect = GameObject.Instantiate(prefab);
                        m_starNumberEffect.transform.SetParent(m_root.parent);
                        m_starNumberEffect.transform.localScale = Vector3.one;
                        m_starNumberEffect.transform.localRotation = Quaternion.identity;
                        // Placed by world position because its parent is m_root's parent, not the
                        // point container.
                        m_starNumberEffect.transform.position = connectStarItem.transform.position;
                    };
                    TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(effectStarNumberName, effectStarNumberAbName, loadFinish);
                }
                else
                {
                    m_starNumberEffect.SetActive(false);
                    m_starNumberEffect.SetActive(true);
                    m_starNumberEffect.transform.position = connectStarItem.transform.position;
                }
            }

            m_curIdx = selectIdx;
            //绘制线
            if(m_curIdx > 1)
            {                
                GameObject go = GameObject.Instantiate(m_connectLinePrefab);
                // For example, reaching point 4 creates "Line_3_4", spanning from point 3's
                // anchoredPosition to point 4's.
                go.name = "Line_" + (m_curIdx - 1) + "_" + m_curIdx;
                go.transform.SetParent(m_itemRootRectTran);
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;

                Vector2 delPos = m_itemDic[m_curIdx].GetComponent<RectTransform>().anchoredPosition - m_itemDic[m_curIdx - 1].GetComponent<RectTransform>().anchoredPosition;

                //调整Image大小         
                RectTransform temp = go.GetComponent<RectTransform>();
                //获取MoveLine的两个终点的位置，也就是鼠标点击位置与原点位置，
                //将两个坐标的x值求出来，作为MoveLine.Image的sizeDelta.x大小，
                //两个坐标的y值求出来，作为MoveLine.Image的sizeDelta.y大小，所求出来的向量大小为MoveLine.Image的斜边的长度：
                temp.sizeDelta = new Vector2(delPos.magnitude, temp.sizeDelta.y);

                //设置位置
                Vector2 targetPos = m_itemDic[m_curIdx - 1].GetComponent<RectTransform>().anchoredPosition + delPos / 2;
                temp.anchoredPosition = targetPos;
                temp.SetAsFirstSibling();

                //设置转向
                Quaternion q = Quaternion.FromToRotation(Vector3.right, delPos.normalized);
                go.transform.localRotation = q;

                // Fixed segments use the opaque LineColor; the loose line keeps the prefab's own
                // color until an enter or exit handler tints it.
                go.GetComponent<Image>().color = LineColor;
            }

            //播放下一个点击的晃动
            int nextIdx = m_curIdx + 1;
            ConnectStarItem nextConnectStarItem = null;
            // The shake moves on to the next point as a hint. After the last point, no next item
            // exists and nothing shakes.
            if(m_itemDic.TryGetValue(nextIdx, out nextConnectStarItem))
            {
                nextConnectStarItem.PlayShake();
            }
        }

        /// <summary>
        /// Click handler passed from items. In order: start the puzzle on point 1, resume a drag
        /// from the current point, or step to the next point. Any other index only reaches the
        /// finish check.
        /// </summary>
        public void OnPointerClickHandle(ConnectStarData connectStarData, PointerEventData eventData)
        {
            // After completion, every click is ignored.
            if (m_playFinish)
            {
                return;
            }

            int index = connectStarData.index;

            bool manulIndex = false;
            // The very first click must be point 1. UpdateCurrentIndex then makes m_curIdx 1, so
            // the branch below also runs and records the finger.
            if (m_curIdx == 0 && index == 1)
            {
                manulIndex = true;
                m_beginDragLine = true;
                UpdateCurrentIndex(index);
            }

            if (index == m_curIdx || manulIndex)
            {
                // With no event data, the previously recorded finger id is kept.
                if (eventData != null)
                {
                    m_fingerId = eventData.pointerId;
                }
                AudioFilesBean dataById = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(164001);
                string abName = string.Format(dataById.AbName, m_curIdx);
                string assetName = string.Format(dataById.AudioName + ".ogg", m_curIdx);
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayEffectSound", assetName, abName);
                m_beginDragLine = true;
                // Returns before __CheckFinish. Re-clicking the current point never finishes the
                // puzzle, since completion can only follow an advance.
                return;
            }
            // Clicking the next point advances without dragging; it also arms a drag from that
            // point.
            if (index == m_curIdx + 1)
            {
                m_beginDragLine = true;
                UpdateCurrentIndex(index);
            }

            __CheckFinish();
        }

        /// <summary>
        /// Dragging onto points: entering the next index advances and checks for completion.
        /// Entering any other point except the current one tints that point and the loose line red.
        /// Nothing happens unless a drag is live.
        /// </summary>
        public void OnPointEnterHandler(ConnectStarData connectStarData)
        {
            if (m_playFinish)
            {
                return;
            }

            int index = connectStarData.index;

            //拖拽
            if (m_beginDragLine == false)
            {
                return;
            }

            if (index == m_curIdx + 1)
            {
                UpdateCurrentIndex(index);
                __CheckFinish();
            }
            else if (index != m_curIdx)
            {   
                ConnectStarItem connectStarItem = null;
                if(m_itemDic.TryGetValue(index, out connectStarItem))
                {
                    connectStarItem.ChangeColor(ErrorStarColor);
                }

                if(m_endLine != null)
                {
                    m_endLine.GetComponent<Image>().color = ErrorLineColor;
                }
            }
        }

        /// <summary>
        /// Restores the loose line's drag color after an error tint. It does not touch the red tint
        /// of the wrongly entered point.
        /// </summary>
        public void OnPointerExitHandler(ConnectStarData connectStarData)
        {
            if (m_endLine != null)
            {
                m_endLine.GetComponent<Image>().color = EndLineColor;
            }
        }

        /// <summary>
        /// 检查是否完成
        /// </summary>
        private void __CheckFinish()
        {
            // Completion is reached when m_curIdx reaches the number of points. m_playFinish then
            // locks out the pointer handlers.
            if(m_curIdx >= m_itemDic.Count)
            {
                m_playFinish = true;

                //显示示例图
                m_resultImg.gameObject.SetActive(true);

                //最后一个播放停止晃动
                ConnectStarItem connectStarItem = null;
                if (m_itemDic.TryGetValue(m_curIdx, out connectStarItem))
                {
                    connectStarItem.StopShake();
                }

                AudioFilesBean dataById = ExcelParser.DataMgrBase<AudioFilesMgr>.instance.GetDataById(164003);
                string assetName = dataById.AudioName + ".ogg";
                string abName = dataById.AbName;
                EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", assetName, abName);

                //特效
                if(m_starFinishEffect == null)
                {
                    System.Action<GameObject> loadFinish = delegate (GameObject prefab) {
                        if (prefab == null)
                        {
                            Debug.LogError(string.Format("找不到预设->{0},{1}", abName, assetName));
                            return;
                        }

                        m_starFinishEffect = GameObject.Instantiate(prefab);
                        m_starFinishEffect.transform.SetParent(m_root.parent);
                        m_starFinishEffect.transform.localScale = Vector3.one;
                        m_starFinishEffect.transform.localRotation = Quaternion.identity;
                        // Centred on the revealed picture in world space.
                        m_starFinishEffect.transform.position = m_resultImg.transform.position;
                    };
                    TSingleton<ResourceManagerNew>.GetInstance().LoadAssetAsync<GameObject>(effectStarFinishName, effectStarFinishAbName, loadFinish);
                }
                else
                {
                    m_starFinishEffect.SetActive(false);
                    m_starFinishEffect.SetActive(true);
                }                

                // The finish event is raised through TimerHeap rather than at once; its id is
                // stored so Release can cancel it.
                m_finishTimer = TimerHeap.AddTimer(500, 0, delegate() {
                    EventDispatcher.TriggerEvent("ConnectStarEventsType.ConnectStarFinish");
                });
            }
        }
    }
}
