/*
 * Shows a floating name tag for a player entity on the UI canvas, with a selection corner mark, a
 * name button and a temporary chat bubble or expression. __Init must run first: it binds the child
 * widgets from the instance and parents it under the canvas rect. ShowSelfName or ShowFishName
 * then fill the label, and UpdateInfo, called each frame, keeps the tag over the entity and
 * rechecks occlusion once a second. ShowChat and Release share m_chatTimer, where 0 means no
 * pending chat removal, so a new message or a release first clears the one on screen.
 */
using Core;
using ExcelParser;
using proxy;
using ResourceLoader;
using UI;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayerInfoTips : ITips
{
    GameObject m_selectGo;
    Text m_playerName;

    Color m_otherPlayerColor = Color.white;
    Color m_curPlayerColor = Color.yellow;
    Button m_nameBtn;

    /// <summary>
    /// Stays null when the canvas is Screen Space Overlay, because Unity's screen-to-rect
    /// conversion expects a null camera in that mode.
    /// </summary>
    Camera m_uiCamera;
    RectTransform m_parent;
    Transform transform;
    GameObject gameObject;

    Entity.GamePlayerEntity m_entity;
    public Entity.GamePlayerEntity Entity
    {
        get
        {
            return m_entity;
        }
        set
        {
            m_entity = value;
        }
    }

    Transform m_selfNameBonesTrans;

    #region Chat
    Text m_chatText;
    Transform m_chatTextRoot;
    Transform m_chatExpressionRoot;
    GameObject expressionObj;
    uint m_chatTimer;
    #endregion

    /// <summary>
    /// 物体绑定的角色NID
    /// </summary>
    public ulong roleId;
    /// <summary>
    /// Caches the last raw role name so ShowSelfName filters and rewrites the label only when the
    /// name changes.
    /// </summary>
    string currentName;
    public GamePlayerInfoTips()
    {

    }

    /// <summary>
    /// 显示钓到的鱼的姓名昵称
    /// </summary>
    public void ShowFishName(Entity.GamePlayerEntity entity)
    {
        // GetTargetShowFish is called with true each time before the tag is shown.
        this.Entity = entity;
        this.Entity.GetTargetShowFish(true);
        // The tag appears at once only if terrain does not block it; otherwise the first
        // UpdateInfo occlusion check decides.
        if (IsBeCovered(this.Entity) == false)
        {
            SetActive(true);
        }
        bool hasError;

        string fishName = TSingleton<FilterHelper>.GetInstance().Filter(entity.Name, out hasError);

        // When the filter reports hasError, the filtered string is shown; otherwise the entity's
        // raw name is used.
        if (hasError == true)
        {
            m_playerName.text = fishName;
        }
        else
        {
            m_playerName.text = this.Entity.Name;
        }
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            m_playerName.color = new Color(223.0f / 255.0f, 73.0f / 255.0f, 1.0f);
        }
        m_selectGo.SetActive(false);
        roleId = this.Entity.ServerId;
    }

    /// <summary>
    /// Casts a ray from the ocean camera toward the entity, at most 100 units long and hitting only
    /// the OceanGround layer. For example, a ground hit at 12 units with the entity 20 units away
    /// returns true. If there is no hit within 100 units, it returns false.
    /// </summary>
    public bool IsBeCovered(Entity.GamePlayerEntity entity)
    {
        Vector3 pos = OceanWorldManager.GetInstance().GetOceanCamera().transform.position;
        Vector3 dir = entity.Transform.position - pos;
        int layerBit = 1 << Common.Utils.GetLayerByName(LayerEnum.OceanGround);

        RaycastHit hit;
        if (Physics.Raycast(pos, dir, out hit, 100, layerBit))
        {
            //如果被遮挡物体的距离比目标对象更近，则隐藏
            float hitDistance = Vector3.Distance(pos, hit.point);
            float entityDistance = Vector3.Distance(pos, entity.Transform.position);
            if (hitDistance < entityDistance)
            {

                return true;
            }
        }
        return false;

    }


    /// <summary>
    /// 显示己方名称Tips
    /// </summary>
    public void ShowSelfName()
    {
        MyselfEntity target = OceanWorldManager.GetInstance().MyselfEntity;
        if (target == null) return;

        // During these self motion states, or while the camera is in MoveToTargetFish, the own tag
        // is hidden and nothing else is updated.
        if (target.CurrentMotionState == "TransitionForCancelTransform"
            || target.CurrentMotionState == "TransitionForTransform" || target.CurrentMotionState == "TransitionForDrive" || target.CurrentMotionState == "StateGuideIdle"
            || OceanCameraController.GetInstance().CurrentMotionState == CameraStates.MoveToTargetFish)//钓到第一条鱼过程中的视角控制器状态
        {
            SetActive(false);
            return;
        }
        else
        {
            transform.position = defaultPos;
        }


        RoleData roleData = TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CurRoleData();

        // A changed name resets the colour to yellow, so the land or ocean branch below
        // re-evaluates from a known state.
        if (currentName != roleData.name)
        {
            bool hasError;
            string name = TSingleton<FilterHelper>.GetInstance().Filter(roleData.name, out hasError);
            currentName = roleData.name;
            if (hasError == true)
            {
                m_playerName.text = name;
            }
            else
            {
                m_playerName.text = currentName;
            }
            m_playerName.color = Color.yellow;
            m_curPlayerColor = Color.yellow;
        }
        // m_curPlayerColor records which colour mode was last applied, not the colour on screen:
        // red marks the orange land colour. So on land the orange is written once, and later calls
        // skip the assignment until the scene or name changes.
        if (TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene())
        {
            if (m_curPlayerColor != Color.red)
            {
                m_playerName.color = new Color(236.0f / 255.0f, 100.0f / 255.0f, 17.0f / 255.0f);
                m_curPlayerColor = Color.red;
            }
        }
        else
        {
            if (m_curPlayerColor != Color.yellow)
            {
                m_playerName.color = Color.yellow;
                m_curPlayerColor = Color.yellow;
            }
        }
        // The own tag is not clickable: the label ignores raycasts and the name button is hidden.
        m_playerName.raycastTarget = false; 
        m_nameBtn.gameObject.SetActive(false);
        SetActive(true);
        roleId = roleData.roleId;
    }




    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="go"></param>
    /// <param name="parent"></param>
    public void __Init(GameObject go, RectTransform parent)
    {
        m_parent = parent;
        gameObject = go;
        transform = go.transform;
        transform.SetParent(m_parent);
        go.transform.localScale = Vector3.one;

        m_selectGo = transform.Find("corner_mark").gameObject;
        m_playerName = transform.Find("Text").GetComponent<Text>();
        m_nameBtn = transform.Find("NameBtn").GetComponent<Button>();

        m_chatText = transform.Find("chatText/Text").GetComponent<Text>();
        m_chatExpressionRoot = transform.Find("chatExpression");
        m_chatTextRoot = m_chatText.transform.parent;

        m_nameBtn.onClick.AddListener(__OnClick);
        Canvas canvas = TSingletonM<UIManager>.GetInstance().Canvas;
        m_uiCamera = canvas.renderMode != RenderMode.ScreenSpaceOverlay ? canvas.worldCamera : null;
        go.SetActive(false);

        m_selectGo.SetActive(false);
        m_chatTextRoot.gameObject.SetActive(false);
        m_chatExpressionRoot.gameObject.SetActive(false);
    }

    float duration = 0;
    /// <summary>
    /// Repositions every frame but runs the raycast occlusion test only after more than 1 second
    /// has accumulated. Nothing happens while Entity is null, which is the case for a tag filled
    /// only by ShowSelfName.
    /// </summary>
    public void UpdateInfo()
    {
        if (this.Entity != null)
        {
            __SetPosition();
            duration += Time.deltaTime;
            if (duration > 1)
            {
                duration = 0;
                if (IsBeCovered(this.Entity) == false)
                {
                    SetActive(true);
                }
                else
                {
                    SetActive(false);
                }
            }
        }
    }

    public void Release()
    {
        // Pending chat is removed and its timer cancelled, so the callback cannot fire after the
        // tag is released.
        if (m_chatTimer > 0)
        {
            DelChat();
            TimerHeap.DelTimer(m_chatTimer);
            m_chatTimer = 0;
        }
        this.SetActive(false);
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }

    public void SetActive(bool state)
    {
        // Changes the object only when the state differs. Hiding also clears the selection mark,
        // so a hidden tag never comes back already selected.
        if (gameObject.activeSelf != state)
        {
            gameObject.SetActive(state);

            if (state == false)
            {
                m_selectGo.SetActive(false);
            }
        }
    }

    Vector3 defaultPos = new Vector3(0, 1.8f, 0); //起点

    public void HideSelect()
    {
        if (m_selectGo.activeSelf)
        {
            m_selectGo.SetActive(false);
        }
    }

    void __SetPosition()
    {
        if (this.Entity != null)
        {
            GameObject targetObj = this.Entity.GameObject;
            if (targetObj == null)
            {
                return;
            }


            // Raises the anchor 0.4 units on land when the entity is not driving, and 0.8 units
            // otherwise.
            float offset = TSingletonM<CustomScenesManager>.GetInstance().IsOnLandScene() && !m_entity.IsDriveState ? 0.4f : 0.8f;

            Vector2 anchoredPos = RectTransformUtility.WorldToScreenPoint(Camera.main, targetObj.transform.position + Vector3.up * offset);
            Vector2 localPos;
            // The world point goes to the screen through Camera.main, then to m_parent's local
            // space through m_uiCamera. The position is applied only when the conversion succeeds.
            bool bPos = RectTransformUtility.ScreenPointToLocalPointInRectangle(m_parent, anchoredPos, m_uiCamera, out localPos);
            if (bPos)
            {
                (transform as RectTransform).anchoredPosition = localPos;
            }
        }
    }


    /// <summary>
    /// 显示对话
    /// </summary>
    /// <param name="id"></param>
    /// <param name="distance">玩家与自己的距离</param>
    public void ShowChat(int id, float distance = 0.0f)
    {
        ChatContent_CNBean cfg = DataMgrBase<ChatContent_CNMgr>.instance.GetDataById(id);


        // A previous message is cleared and its timer cancelled before the new one starts, so only
        // one bubble shows and one removal timer is pending.
        if (m_chatTimer > 0)
        {
            DelChat();
            TimerHeap.DelTimer(m_chatTimer);
            m_chatTimer = 0;
        }
        m_chatTimer = TimerHeap.AddTimer(4000, 0, () =>
        {
            DelChat();
        });

        //缩小的比例
        float rate;
        // Distance 0 keeps full size. Otherwise the scale shrinks linearly: with a config distance
        // of 20, a distance of 10 gives 1 - 0.5 * 10 / 20 = 0.75, and a distance of 20 gives 0.5.
        if (distance == 0)
        {
            rate = 1;
        }
        else
        {
            GlobalconfigBean g50003 = DataMgrBase<GlobalconfigMgr>.instance.GetDataById(50003);
            int dist = g50003.Value1;
            rate = 1 - 0.5f * distance / dist;
        }




        // TextScene 4 is an expression. Its prefab name is built from TextID and loaded
        // asynchronously, so the root is activated before the instance exists, and the callback
        // reuses the captured rate.
        if (cfg.TextScene == 4)
        {//4是表情
            ResourceManagerNew resM = TSingleton<ResourceManagerNew>.GetInstance();
            string expressiongif = "expressiongif" + cfg.TextID;
            string abName = expressiongif + ".prefab";
            resM.LoadAssetAsync<GameObject>(abName, "maps_tropic01_effect_" + expressiongif, delegate (GameObject prefab)
              {
                  expressionObj = GameObject.Instantiate<GameObject>(prefab);
                  expressionObj.transform.SetParent(m_chatExpressionRoot);
                  expressionObj.transform.localPosition = Vector3.zero;
                  expressionObj.transform.localEulerAngles = Vector3.zero;
                  //表情需要同样进行缩放
                  expressionObj.transform.localScale = new Vector3(rate, rate, rate);
              });
            m_chatExpressionRoot.gameObject.SetActive(true);
        }
        else
        {
            m_chatTextRoot.localScale = new Vector3(rate, rate, rate);
            m_chatTextRoot.gameObject.SetActive(true);
            m_chatText.text = cfg.Content;
        }
    }

    private void DelChat()
    {
        // Uses Unity's object truthiness, so an expression that was already destroyed is skipped.
        if (expressionObj)
        {
            GameObject.Destroy(expressionObj);
        }

        m_chatExpressionRoot.gameObject.SetActive(false);
        m_chatTextRoot.gameObject.SetActive(false);
    }

    void __OnClick()
    {
        Debug.Log("__OnClick");
        if (this.Entity != null)
        {
            MyselfEntity selfEntity = OceanWorldManager.GetInstance().MyselfEntity;
            // Clicks are ignored while the own entity is in the HuntingAuto state.
            if (selfEntity.CurrentMotionState == "HuntingAuto" ||
                selfEntity.CurrentMotionState == "HuntingAuto")
            {
                return;
            }
            // Other players' selection marks are cleared first so only this tag shows as selected.
            // Then a UI sound from the audio config plays, and an auto-move toward this entity's
            // transform is requested.
            TSingleton<OceanTipsManager>.GetInstance().HideAllPlayerSelectTips();
            m_selectGo.SetActive(true);
            AudioFilesBean audioBean = DataMgrBase<AudioFilesMgr>.instance.GetDataById(130001);
            EventDispatcher.TriggerEvent<string, string>("SettingEvent.PlayUISound", Common.Utils.GetAssetName(audioBean.AudioName, AssetSuffixEnum.ogg), audioBean.AbName);
            EventDispatcher.TriggerEvent<Transform>("PlayerAutoMove", this.Entity.GameObject.transform);
        }
    }
}
