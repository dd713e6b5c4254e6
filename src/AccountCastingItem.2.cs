/*
 * Drives one role slot on the account screen, which shows either an existing role (head, name,
 * level) or an add-role button. Init first applies the existing-role layout through InitUI, which
 * also sets m_rootObj to this component's own object. It then fills in the role's data, or
 * switches to the create layout when roleData is null. InitCreateRole wires the add button to
 * OnClickAddRoleBtn, which sends the create-character request. OnDestroy runs UnInit, which
 * unhooks that button, destroys the root object and releases the create-role data's entity kept in
 * GameData.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class AccountCastingItem
{
    public GameObject m_rootObj;//根物体
    public GameObject m_tickObj;
    public GameObject m_headBgObj;
    public Image m_headIcon;    //角色头部
    public Text m_lvText;        //角色等级
    public  GameObject m_addBgObj;
    public Text m_nameText;//名字
    public void Start()
    {
    }

    public void OnDestroy()
    {
        UnInit();
    }

    // 初始化创角界面
    public void Init(RoleData roleData, GameObject toggle)
    {
        InitUI();
        if (roleData != null) 
        {
            InitData(roleData);
        }
        else
        {
            InitCreateRole();
        }
        // The toggle must carry an AccountRoleSelectToggle. Otherwise GetComponent yields null and
        // reading m_iconCheckImg throws a NullReferenceException after the layout has already been
        // applied.
        m_tickObj = toggle.GetComponent<AccountRoleSelectToggle>().m_iconCheckImg;
    }


    // 初始化创角界面
    public void InitCreateRole()
    {
        // These calls use m_rootObj before the null check below, so InitUI must already have
        // assigned it. Init guarantees this by calling InitUI first.
        m_rootObj.SetActive(true);
        m_rootObj.FindCheck("addRoleBtn").SetActive(true);
        m_rootObj.FindCheck("headBgObj").SetActive(false);
        m_rootObj.FindCheck("nameText").SetActive(false);
        m_rootObj.FindCheck("lvText").SetActive(false);
        m_rootObj.FindCheck("addBgObj").SetActive(true);

        if (m_rootObj)
        {
            if (m_rootObj.FindCheck("addRoleBtn"))
            {
                // The listener is removed first so that repeated calls keep a single registration.
                m_rootObj.FindCheckCom<Button>("addRoleBtn").onClick.RemoveListener(OnClickAddRoleBtn);
                m_rootObj.FindCheckCom<Button>("addRoleBtn").onClick.AddListener(OnClickAddRoleBtn);
            }
        }
    }


    public void UnInit()
    {
        if (m_rootObj)
        {
            if (m_rootObj.FindCheck("addRoleBtn"))
            {
                m_rootObj.FindCheckCom<Button>("addRoleBtn").onClick.RemoveListener(OnClickAddRoleBtn);
            }

            // The root is this component's own object, so destroying it also ends this slot.
            m_rootObj.DestroyImmediate();
        }

        // The create-role data is looked up from GameData rather than from this slot, so every
        // slot's UnInit releases that shared entity when it exists.
        RoleData roleData = GameData.GetInstance().m_roleListData.GetCreateRoleData();
        if (roleData != null)
        {
            roleData.DostroyEntityParent();
        }
    }


    //初始化UI界面
    public void InitUI()
    {
        // Shows the existing-role layout, the exact inverse of the five toggles in InitCreateRole.
        // Calling one after the other therefore switches the slot cleanly between the two layouts.
        m_rootObj = gameObject;
        m_rootObj.FindCheck("addRoleBtn").SetActive(false);
        m_rootObj.FindCheck("headBgObj").SetActive(true);
        m_rootObj.FindCheck("nameText").SetActive(true);
        m_rootObj.FindCheck("lvText").SetActive(true);
        m_rootObj.FindCheck("addBgObj").SetActive(false);
    }

    //添加角色
    public void OnClickAddRoleBtn()
    {
        SystemPromptManager.GetInstance().Netlock();
        AudioManager.GetInstance().PlayUISound(AudioId.UIAACAddRoleBtn);
        //设置移动方向左移
        GameData.GetInstance().projectDirection = ProjectDirection.LEFT;
        //请求创建角色
        RequestManager.GetInstance().Request_CreateCharacter(GameParameter.PreCreateRoleId,GameData.GetInstance().projectDirection);
    }

    public void OnClickChangRoleBtn()
    {
        AudioManager.GetInstance().PlayUISound(AudioId.UIAACChangRoleBtn);
        // Builds a fresh panel object on each click and creates it as ACCOUNTSCENE, passing both
        // flags as false.
        AccountScenePanel accountScenePanel = new AccountScenePanel();
        accountScenePanel.CreateInstance(PanelEnum.ACCOUNTSCENE, false, false);
    }

    //角色数据昵称改变
    public void OnRoledataNameChange()
    {
        // The slot shows an existing role, so it keeps that layout.
        InitUI();
    }
}
