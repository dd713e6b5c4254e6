/*
 * Singleton MonoBehaviour that builds the question-match scene's card, boss, camera, player and
 * effect managers and exposes them through getters. Init creates the four controllers and then the
 * effect manager, whose load-complete callback raises LoadingFinish. The action passed with that
 * event shows QuestionMatchPanel, and the panel data's callback raises
 * NotifyServerLoadingSceneFinish. OnDestroy tears all five down through UnInit.
 */
using UnityEngine;
using UI;
using Core;
using System;

public class QuestionMatchMgr : MonoBehaviour
{
    protected static QuestionMatchMgr m_instance = null;
    //题：管理
    private QuestionMatchEffectMgr m_effectResMgr;
    private QuestionCardController m_cardController;
    private QuestionBossController m_bossController;
    private QuestionCameraController m_cameraController;
    private QuestionPlayerController m_playerController;
    public QuestionMatchEffectMgr GetEffectMgr()
    {
        return m_effectResMgr;
    }
    public QuestionCardController GetCardController()
    {
        return m_cardController;
    }
    public QuestionBossController GetBossController()
    {
        return m_bossController;
    }
    public QuestionCameraController GetCameraController()
    {
        return m_cameraController;
    }
    public QuestionPlayerController GetPlayerController()
    {
        return m_playerController;
    }
    /// <summary>
    /// 单例调用接口
    /// </summary>
    public static QuestionMatchMgr GetInstance()
    {
        // Reuses a scene object named QuestionMatchMgr if it carries the component, otherwise
        // creates one; the result is cached after the first lookup.
        if (m_instance == null)
        {
            //判断是否已经存在单例
            GameObject go = GameObject.Find(typeof(QuestionMatchMgr).Name);
            if (go != null)
            {
                m_instance = go.GetComponent<QuestionMatchMgr>();
            }
            //判断是否已经生成单例
            if (m_instance == null)
            {
                //生成单例对象//
                go = new GameObject(typeof(QuestionMatchMgr).Name);
                m_instance = go.AddComponent<QuestionMatchMgr>();
            }
        }
        return m_instance;
    }
    public void Init()
    {
        //卡牌管理器
        m_cardController = new QuestionCardController();
        m_cardController.Init();
        //Boss管理器
        m_bossController = new QuestionBossController();
        m_bossController.Init();
        //摄像机管理器
        m_cameraController = new QuestionCameraController();
        m_cameraController.Init();
        //玩家管理器
        m_playerController = new QuestionPlayerController();
        m_playerController.Init();
        //特效管理器
        m_effectResMgr = new QuestionMatchEffectMgr();
        Action callback = () =>
        {
            //全部加载完成
            EventDispatcher.TriggerEvent<System.Action>("LoadingFinish", () =>
            {
                UIData data = new UIData();
                data.callback = () =>
                {
                    EventDispatcher.TriggerEvent("NotifyServerLoadingSceneFinish");
                };
                EventDispatcher.TriggerEvent<PanelType, UIData>("ShowUIPanel", PanelType.QuestionMatchPanel, data);
            });
        };
        //特效
        m_effectResMgr.Init(callback);
    }
    /// <summary>
    /// Calls each manager's UnInit in creation order, so all five must have been created by Init.
    /// </summary>
    public void UnInit()
    {
        m_cardController.UnInit();
        m_bossController.UnInit();
        m_cameraController.UnInit();
        m_playerController.UnInit();
        m_effectResMgr.UnInit();
    }
    void OnDestroy()
    {
        UnInit();
    }
}
