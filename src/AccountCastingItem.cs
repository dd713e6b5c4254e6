/*
 * Drives one slot in an account's role list. The slot either shows an existing role (level, name,
 * generated head sprite, and a tick when it is the role in use) or acts as an empty slot that
 * starts role creation. Callers choose the mode with Init or InitCreateRole, and both first bind
 * the child objects by path when the root reference is empty. Start wires the add button to
 * creation and the head button to a role switch. The switch shows a confirmation object that was
 * passed into Init.
 */
using UnityEngine;
using UnityEngine.UI;
using proxy;
using Core;
using UI;
using UnityEngine.Events;

public class AccountCastingItem : MonoBehaviour
{

    //Icon
    public GameObject m_rootObj;
    public GameObject m_tickObj;
    public GameObject m_headBgObj;
    public Image m_headIcon;
    public Text m_lvText;
    public GameObject m_addBgObj;
    public Text m_nameText;

    /// <summary>
    /// Compared against the id of the role in use on head clicks; it stays zero until Init accepts
    /// a role.
    /// </summary>
    ulong m_roleId;
    RoleData m_roleData;
    /// <summary>
    /// Job value of the surface the current head sprite was built from; OnRoledataNameChange
    /// rebuilds the sprite only when this differs.
    /// </summary>
    SexEnum m_sexEnum;

    /// <summary>
    /// Confirmation object supplied by Init and shown when a different role is clicked.
    /// </summary>
    GameObject m_changeSureContent;


    // Use this for initialization
    public void Start()
    {
        m_addBgObj.GetComponent<Button>().onClick.AddListener(OnClickAddRoleBtn);
        m_headBgObj.GetComponent<Button>().onClick.AddListener(OnClickChangRoleBtn);
    }

    public void OnDestroy()
    {
        UnInit();
    }


    public void Init(RoleData roleData, GameObject content)
    {
        // A null role leaves the slot as it was, including any role it showed before.
        if (roleData == null)
        {
            return;
        }
        // Children are looked up by path only when the inspector references were not filled in.
        if(m_rootObj == null)
        {
            InitUI();
        }

        m_roleId = roleData.GetRoleId();

        // The tick marks the slot holding the role currently in use.
        m_tickObj.SetActive(roleData.roleId == TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().GetCurRoleDataID());
        m_headBgObj.SetActive(true);
        m_addBgObj.SetActive(false);
        m_lvText.text = roleData.level.ToString();
        m_nameText.text = roleData.name;
        m_roleData = roleData;
        m_sexEnum = (SexEnum)roleData.surface.Job;
        m_changeSureContent = content;
        // The sprite arrives through a callback, so the head image can change after Init returns.
        PlayerIconManager.GenerateSprite(roleData.surface, (Sprite tempSprite) =>
        {
            m_headIcon.sprite = tempSprite;
        });
    }

    public void InitCreateRole()
    {
        if(m_rootObj == null)
        {
            InitUI();
        }
        m_tickObj.SetActive(false);
        m_headBgObj.SetActive(false);
        // In the empty-slot mode only the tick, head and name change; the add background is left
        // in whatever state it already had.
        m_nameText.text = TSingleton<LocalizationConfig>.GetInstance().GetStringByName(110064);
    }

    public void UnInit()
    {

    }

    public void InitUI()
    {
        m_rootObj = gameObject;
        m_tickObj = transform.Find("Tick").gameObject;
        m_headBgObj = transform.Find("HeadBg").gameObject;
        m_headIcon = transform.Find("HeadBg/Mask/Head").GetComponent<Image>();
        m_lvText = transform.Find("HeadBg/LvText").GetComponent<Text>();
        m_addBgObj = transform.Find("AddBg").gameObject;
        m_nameText = transform.Find("NameText").GetComponent<Text>();

    }

    public void OnClickAddRoleBtn()
    {
        // In console mode both buttons only show a notice and stop.
        if (AppConst.ConsoleGameMode)
        {
            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(140026));
            return;
        }
        if (!TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().CanCreateRole())
        {
            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(110069));
            return;
        }

        // At login the role list sits on login panels, so those are destroyed and the create panel
        // is shown directly. Elsewhere the login proxy is switched to role creation and asked for
        // the role list again.
        if (TSingletonM<Main>.GetInstance().CurGameState == GameState.Login)
        {
            EventDispatcher.TriggerEvent<UI.PanelType>("DestoryUIPanel", UI.PanelType.ParentCenterPanel);
            EventDispatcher.TriggerEvent<UI.PanelType>("DestoryUIPanel", UI.PanelType.LoginPanel);
            EventDispatcher.TriggerEvent<UI.PanelType, UI.UIData>("ShowUIPanel", PanelType.CreateRolePanel, new UIData());
        }
        else
        {
            LoginProxy loginProxy = TSingleton<ProxyManager>.GetInstance().GetProxyByType<LoginProxy>();
            loginProxy.CurLoginRoleType = LoginProxy.LoginRoleType.CreateRole;
            loginProxy.ReturnRoleListRequest();
        }
    }

    public void OnClickChangRoleBtn()
    {
        if (AppConst.ConsoleGameMode)
        {
            TSingleton<DialogSystem>.GetInstance().ShowNoticePanel(TSingleton<LocalizationConfig>.GetInstance().GetStringByName(140026));
            return;
        }
        // Clicking the role already in use opens its info content instead of asking to switch.
        if (TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().GetCurRoleDataID() == m_roleId)
        {
            EventDispatcher.TriggerEvent("ShowChangeInfoContent");
            return;
        }

        m_changeSureContent.SetActive(true);
        // The confirmation is shown and the candidate role id goes out by event.
        EventDispatcher.TriggerEvent<ulong>("ChangeRoleMsg", m_roleId);
    }

    public void OnRoledataNameChange()
    {
        m_nameText.text = m_roleData.name;
        // The name always refreshes. The sprite is rebuilt only when the job value changed, and
        // m_sexEnum is updated inside the callback so it matches the sprite actually on screen.
        if((int)m_sexEnum == m_roleData.surface.Job)
        {
            return;
        }
        PlayerIconManager.GenerateSprite(m_roleData.surface, (Sprite tempSprite) =>
        {
            m_sexEnum = (SexEnum)m_roleData.surface.Job;
            m_headIcon.sprite = tempSprite;
        });
    }



}
