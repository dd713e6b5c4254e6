/*
 * Drives one clickable practice task entry. Init caches the background image and three star slots
 * and hooks the click handler. OnShow stores the id and step, looks up the topic row for the
 * practice proxy's current topic, loads a creature card for handbook steps and lights stars up to
 * the proxy's max count. The click handler uses the stored step and topic row to open the matching
 * panel. Init must run before OnShow, and the proxy's bEnterTask flag gates clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UI;
using Core;
using proxy;
using Common;
using System;

//任务item
public class TaskItem : MonoBehaviour
{
	private int m_curID;
	private PracticeStep m_curState;

	private GameObject m_root;
	
	//图鉴拼图icon
	private Image m_taskIcon;
	/// <summary>
	/// Filled in OnShow; when the lookup returns null, OnShow logs and returns before touching
	/// stars or icon.
	/// </summary>
	private TopicBean m_beanData;

	//探索界面点击后会闪烁的背景图
	private GameObject	m_starBgImage;

	/// <summary>
	/// Holds star1, star2 and star3 in that order, so index i drives slot i+1.
	/// </summary>
	private List<TaskStar> m_taskStarList;

	// Use this for initialization
	public void Init()
	{
		m_root = this.gameObject;
		m_starBgImage = transform.Find("Image").gameObject;
		m_taskStarList = new List<TaskStar>();
		m_taskStarList.Add(new TaskStar(transform.Find("star1").gameObject));
		m_taskStarList.Add(new TaskStar(transform.Find("star2").gameObject));
		m_taskStarList.Add(new TaskStar(transform.Find("star3").gameObject));

		EventTriggerListener.Get(m_root).onClick = OnClickItemBtn;
	}

	/// <summary>
	/// After this the star list is null, so Init must run again before OnShow.
	/// </summary>
	public void UnInit()
	{
		if (m_taskStarList != null)
		{
			m_taskStarList.Clear();
			m_taskStarList = null;
		}
	}

	public void OnShow(int id, PracticeStep state)
	{
		m_curID = id;
		m_curState = state;
		
		var p = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
		// The topic comes from the proxy's CurID, not from the id argument, which only feeds the
		// star count and click state.
		m_beanData = ExcelParser.DataMgrBase<TopicMgr>.instance.GetDataById(p.CurID);
		if (m_beanData == null)
		{
			Debug.LogError("TaskItem.OnShow.TopicBean == null,id:" + p.CurID);
			return;
		}

		if (m_curState == PracticeStep.Handbook_1 || m_curState == PracticeStep.Handbook_2 || m_curState == PracticeStep.Handbook_3)
		{
			// The icon is looked up only for handbook steps; for other steps m_taskIcon keeps any
			// earlier value.
			m_taskIcon = m_root.transform.Find("FishIcon").GetComponent<Image>();
			InitFishIcon();
		}
		
		int maxStar = p.GetTargetPracticeMaxStar(m_curID, m_curState);
		//设置背景框
		m_starBgImage.SetActive(false);
		// With maxStar 2, the background and all three slots are shown with their icons off, then
		// the loop below lights slots 1 and 2; with 0 or less, everything stays hidden.
		if (maxStar > 0)
		{
			m_starBgImage.SetActive(true);
			for (int i = 0; i < m_taskStarList.Count; i++)
			{
				m_taskStarList[i].starIcon.SetActive(false);
				m_taskStarList[i].root.SetActive(true);
			}
		}
		else
		{
			for (int i = 0; i < m_taskStarList.Count; i++)
			{
				m_taskStarList[i].starIcon.SetActive(false);
				m_taskStarList[i].root.SetActive(false);
			}
		}
		for (int i = 0; i < maxStar; i++)
		{
			// Counts above three are cut to the three existing slots.
			if (i >= m_taskStarList.Count)
			{
				continue;
			}
			m_taskStarList[i].root.SetActive(true);
			m_taskStarList[i].starIcon.SetActive(true);
		}
	}

	//初始化图鉴拼图icon
	private void InitFishIcon()
	{
		// Stays 0 only for non-handbook steps, which OnShow never passes here.
		int creatureId = 0;
		if (m_curState == PracticeStep.Handbook_1)
		{
			creatureId = m_beanData.Creature1;
		}
		else if (m_curState == PracticeStep.Handbook_2)
		{
			creatureId = m_beanData.Creature2;
		}
		else if (m_curState == PracticeStep.Handbook_3)
		{
			creatureId = m_beanData.Creature3;
		}
	
        OceanCreatureBean bean = ExcelParser.DataMgrBase<OceanCreatureMgr>.instance.GetDataById(creatureId);
        if (bean == null)
        {
            Debug.LogError("InitFishIcon:" + creatureId);
            return;
        }

		string cardName = Utils.GetAssetName(CreatureParse.GetCard(creatureId), AssetSuffixEnum.png);
		// The load is async, so sprite, native size and uniform scale are applied later in the
		// callback.
		TSingleton<ResourceLoader.ResourceManagerNew>.GetInstance().LoadAssetAsync<Sprite>(cardName,CreatureParse.GetCreatureSpriteAB(creatureId),
		(prefab) =>
		{
			if (prefab == null)
			{
				Debug.LogError("BalloonItem.Init.obj == null");
				return;
			}
			m_taskIcon.sprite = prefab;
			m_taskIcon.SetNativeSize();

			var scale = CreatureParse.GetScale(creatureId);
			m_taskIcon.transform.localScale = new Vector3(scale, scale, scale);
		});
	}

	//进入任务
	private void OnClickItemBtn(UnityEngine.EventSystems.PointerEventData data)
	{
		var p = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
		// Blocks repeat entry; the flag is cleared here and set back only by the panel callbacks
		// below.
		if (!p.bEnterTask)
		{
			return;
		}
		p.bEnterTask = false;
		
		// The practice state and auto-learn flag are set before any panel opens, whatever the
		// step.
		p.SetPracticeState(m_curState);
		p.SetAutoLearn(false);
		var uidata = new UIData();
		uidata.needHidePanelList.Add(PanelType.PracticeMainPanel);
		if (m_curState == PracticeStep.Handbook_1)
		{
			uidata.needHidePanelList.Add(PanelType.OceanPanel);
			uidata.needHidePanelList.Add(PanelType.MapPanel);
			// Handbook steps send the creature id and true, and set no callback that restores
			// bEnterTask.
			uidata.data = new object[] { m_beanData.Creature1, true };
			EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.HandbookPuzzlePanel, uidata);
		}
		else if (m_curState == PracticeStep.Handbook_2)
		{
			uidata.needHidePanelList.Add(PanelType.OceanPanel);
			uidata.needHidePanelList.Add(PanelType.MapPanel);
			uidata.data = new object[] { m_beanData.Creature2, true };
			EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.HandbookPuzzlePanel, uidata);
		}
		else if (m_curState == PracticeStep.Handbook_3)
		{
			uidata.needHidePanelList.Add(PanelType.OceanPanel);
			uidata.needHidePanelList.Add(PanelType.MapPanel);
			uidata.data = new object[] { m_beanData.Creature3, true };
			EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.HandbookPuzzlePanel, uidata);
		}
		//名字
		else if (m_curState == PracticeStep.Name)
		{
			// When the name panel invokes this callback, clicks on task items are enabled again.
			uidata.callback = () =>
			{
				var p2 = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
				p2.bEnterTask = true;
			};
			uidata.data = new object[] {m_beanData.NamePractice};
			EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.BalloonPanel, uidata);
			PracticeTitleAppearPanel.PlayTitleAppear(0);
		}
		//食物
		else if (m_curState == PracticeStep.Food)
		{
			uidata.callback = () =>
			{
				var p2 = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
				p2.bEnterTask = true;
			};
			//增加随机选项个数
			uidata.data = new object[] { 10, m_beanData.FoodPractice };
			EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.FoodPracticePanel, uidata);
			PracticeTitleAppearPanel.PlayTitleAppear(0);
		}
		//外形
		else if (m_curState == PracticeStep.Appearance)
		{
			uidata.callback = () =>
			{
				var p2 = Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<PracticeMainProxy>();
				p2.bEnterTask = true;
			};
			uidata.data = new object[] {10, m_beanData.AppearancePractice };
			EventDispatcher.TriggerEvent("ShowUIPanel", PanelType.AppearancePracticePanel, uidata);
			PracticeTitleAppearPanel.PlayTitleAppear(0);
		}
		
	}
}
