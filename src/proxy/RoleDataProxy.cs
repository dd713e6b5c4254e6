/*
 * Keeps the logged-in account's credentials, bindings and role list, restoring them from a local
 * JSON file on Init and writing them back on Destory and after local progress changes. Server role
 * arrays are merged into RoleDataList, and the current role is resolved from LastRoleID, falling
 * back to the first role. Network notifications for stars, answers, coins, experience and level
 * overwrite fields of the current role and fire a refresh event. In console game mode the client
 * instead applies stars, handbook study, races and rewards to the current role itself.
 */
using UnityEngine;
using Core.Network;
using CLIENT;
using ROLE;
using quicksdk;
using System.Collections.Generic;
using Core;

namespace proxy
{
	public class RoleDataProxy : ProxyBase {
		public string TempAccount;
		public string TempToken;
		public string EmailAccount;
		public string EmailPassword;
		public string Phone;
		public string PhoneToken;
		public string FacebookAccount;
		public string FacebookToken;
		public string WeChatAccount;
		public string WeChatToken;
		public string QuickAccount;
		public string QuickToken;
		public string ChannelAccount;
		public string ChannelToken;
		public GameRoleInfo QuickSDKGameRoleInfo;
		public System.UInt64 PlayerID;
		//用户角色列表
		public List<RoleData> RoleDataList;
		public System.UInt64 LastRoleID;
		public bool BindingFacebook;
		public bool BindingWeChat;
		public bool BindingEmail;
		public bool BindingPhone;
		public Account.ACCOUNT_TYPE AccountType;
		public CreateType AccountCreateEnum;
		/// <summary>
		/// Cached current role; it stays null until CurRoleData, ChangeSetCurRole or the array
		/// overload of AddRoleData resolves it from LastRoleID.
		/// </summary>
		private RoleData m_curRoleData;
	    private uint m_olineTimer = 0;
	    private ulong m_saveTimer = 0;
		private ulong m_timeSpacing = 3000;
		/// <summary>
		/// Cap used by CanCreateRole.
		/// </summary>
		private int m_maxRoleNum = 5; 
		//登陆后角色数据保存配置文件名称
		public string LocalDataConfigFileName = "LocalPlayerConfig20200302.json";
	#region 代理方法 
		public RoleData CurRoleData()
		{
			// Resolves and caches the role on first use. When LastRoleID matches no role, the
			// first role is taken. With an empty list the result is null, and the lookup runs
			// again on the next call.
			if(m_curRoleData == null)
			{
				m_curRoleData = GetRoleDataByID(LastRoleID);
				return m_curRoleData;
			}
			return m_curRoleData;
		}

		override public void Init()
		{
			base.Init();
			RoleDataList = new List<RoleData>();
			// Reads the saved snapshot of this proxy. When nothing is returned, the fresh empty
			// list and the default field values stay.
			object result = LoadData<RoleDataProxy>(LocalDataConfigFileName);	
			if(result != null)
			{
				RoleDataProxy saveData = (RoleDataProxy)result;
				RoleDataList = saveData.RoleDataList;
				LastRoleID = saveData.LastRoleID;
				BindingFacebook = saveData.BindingFacebook;
				BindingEmail = saveData.BindingEmail;
				BindingPhone = saveData.BindingPhone;
				BindingWeChat = saveData.BindingWeChat;
				PlayerID = saveData.PlayerID;
				FacebookAccount = saveData.FacebookAccount;
				FacebookToken = saveData.FacebookToken;
				WeChatAccount = saveData.WeChatAccount;
				WeChatToken = saveData.WeChatToken;
				QuickAccount = saveData.QuickAccount;
				QuickToken = saveData.QuickToken;
				ChannelAccount = saveData.ChannelAccount;
				ChannelToken = saveData.ChannelToken;
				AccountType = saveData.AccountType;
				AccountCreateEnum = saveData.AccountCreateEnum;
				TempAccount = saveData.TempAccount;
				TempToken = saveData.TempToken;
				EmailAccount = saveData.EmailAccount;
				EmailPassword = saveData.EmailPassword;
				Phone = saveData.Phone;
				PhoneToken = saveData.PhoneToken;
				// Roles flagged for a guide reset have their guide progress cleared once at load
				// and the flag dropped, so a later save stores them as no longer needing the
				// reset.
				foreach (var item in RoleDataList) {
					if (item.needResetGuide) {
						item.needResetGuide = false;
						item.guideEventDic.Clear();
						item.guideStepList.Clear();
						item.bFinishGuide = false;
					}
				}
			}
		}

		override public void Destory()
		{
			// Writes the current state to the config file before base teardown.
			SaveData(LocalDataConfigFileName);
			base.Destory();
		}

		override public void AddNotify()
		{
			base.AddNotify();
			//資源獲得通知
			System.UInt16 key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyRaceStar);
			// Message ids are turned into UInt16 and then into their decimal string, which serves
			// as the event key. RemoveNotify builds the same keys so the same handlers detach.
			EventDispatcher.AddEventListener<MessagePackage>(key.ToString(), OnNotifyRaceStar);
			//答題正確率通知
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionNum);
			EventDispatcher.AddEventListener<MessagePackage>(key.ToString(), OnNotifyQuestionNum);
			//金币更新
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateCoin);
			EventDispatcher.AddEventListener<MessagePackage>(key.ToString(), OnNotifyUpdateCoin);
			//经验更新
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateExp);
			EventDispatcher.AddEventListener<MessagePackage>(key.ToString(), OnNotifyUpdateExp);
			//等级更新
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateLevel);
			EventDispatcher.AddEventListener<MessagePackage>(key.ToString(), OnNotifyUpdateLevel);
		}

		override public void RemoveNotify()
		{
			base.RemoveNotify();
			//资源获得通知
			System.UInt16 key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyRaceStar);
			EventDispatcher.RemoveEventListener<MessagePackage>(key.ToString(), OnNotifyRaceStar);
			//答题正确率通知
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyQuestionNum);
			EventDispatcher.RemoveEventListener<MessagePackage>(key.ToString(), OnNotifyQuestionNum);
			//金币更新
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateCoin);
			EventDispatcher.RemoveEventListener<MessagePackage>(key.ToString(), OnNotifyUpdateCoin);
			//经验更新
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateExp);
			EventDispatcher.RemoveEventListener<MessagePackage>(key.ToString(), OnNotifyUpdateExp);
			//等级更新
			key = System.Convert.ToUInt16(GAME_MSG_ID.NotifyUpdateLevel);
			EventDispatcher.RemoveEventListener<MessagePackage>(key.ToString(), OnNotifyUpdateLevel);
		}

		public void ClearCurrRoleInfo()
		{
			TempAccount = null;
			TempToken = null;
			EmailAccount = null;
			EmailPassword = null;
			Phone = null;
			PhoneToken = null;
			FacebookAccount = null;
			FacebookToken = null;
			WeChatAccount = null;
			WeChatToken = null;
			QuickAccount = null;
			QuickToken = null;
			ChannelAccount = null;
			ChannelToken = null;

			BindingFacebook = false;
			BindingWeChat = false;
			BindingEmail = false;
			BindingPhone = false;

			// LastRoleID and PlayerID are left as they are; only credentials, bindings, account
			// type, roles and the cached current role are reset.
			AccountType = Account.ACCOUNT_TYPE.NoUse;
			AccountCreateEnum = CreateType.None;
			RoleDataList.Clear();
			m_curRoleData = null;
		}

		public void SaveData()
		{
			Debug.Log("==============================================");
			SaveData(LocalDataConfigFileName);
		}

		#region 角色信息通知

		//角色星星个数跟新协议
		void OnNotifyRaceStar(MessagePackage data)
		{
			// Each notify handler parses its protobuf body and writes into m_curRoleData directly,
			// so the current role must already be resolved. It then fires the refresh event for
			// listeners.
			RaceStar proto = RaceStar.Parser.ParseFrom(data.body);	
			m_curRoleData.star = (int)proto.Star;
			EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
		}
		//角色答题数：正确数跟新协议
		void OnNotifyQuestionNum(MessagePackage data)
		{
			QuestionNum proto = QuestionNum.Parser.ParseFrom(data.body);
			m_curRoleData.questionAll = proto.QuestionAll;
			m_curRoleData.questionRight = proto.QuestionRight;
			EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
		}

		//角色竞赛数跟新协议
		void OnNotifyRaceNum(MessagePackage data)
		{
			RaceNum proto = RaceNum.Parser.ParseFrom(data.body);	
			m_curRoleData.raceNum = proto.RaceNum_;
			m_curRoleData.raceNumAll = proto.RaceNumAll;
			EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
		}

		void OnNotifyUpdateCoin(MessagePackage data)
		{
			UpdateCoin proto = UpdateCoin.Parser.ParseFrom(data.body);	
			m_curRoleData.coin = proto.Coin;
			EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
		}

		void OnNotifyUpdateExp(MessagePackage data)
		{
			UpdateExp proto = UpdateExp.Parser.ParseFrom(data.body);	
			m_curRoleData.exp = proto.Exp;
			EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
		}

		void OnNotifyUpdateLevel(MessagePackage data)
		{
			UpdateLevel proto = UpdateLevel.Parser.ParseFrom(data.body);	
			m_curRoleData.level = proto.Level;
			EventDispatcher.TriggerEvent("RoleDataEventType.RoleDataRefreshMsg");
		}
		#endregion

		#endregion

		#region public
		//是否已经存在角色
		public bool IsExistRole()
		{
			return RoleDataList.Count > 0;
		}

		//是否可以创建角色
		public bool CanCreateRole()
		{
			// With the cap of 5, a list of 5 or more roles refuses creation.
			if(RoleDataList.Count >= m_maxRoleNum)
			{
				return false;
			}
			return true;
		}

		//得到角色信息
		public RoleData GetRoleDataByID(System.UInt64 roleID)
		{
			if(RoleDataList == null || RoleDataList.Count <= 0)
				return null;
		
			// Starts from the first role so an unknown id still yields a role. The scan does not
			// stop early, so with duplicate ids the last match wins. Example: with ids 7 and 9,
			// asking for 8 returns role 7.
			RoleData result = RoleDataList[0];
			for(int i = 0; i < RoleDataList.Count; i++)
			{
				if(RoleDataList[i].roleId == roleID)
				{
					result = RoleDataList[i];
				}
			}
			return result;
		}

		//切换角色
		public void ChangeSetCurRole(System.UInt64 id)
		{
			// LastRoleID is stored first so that CurRoleData resolves against it if nothing is
			// cached yet; an unknown id then lands on the first role.
			LastRoleID = id;
			if(CurRoleData().roleId == LastRoleID)
			{
				return;
			}
			m_curRoleData = GetRoleDataByID(LastRoleID);
		}

		//得到当前角色id
		public System.UInt64 GetCurRoleDataID()
		{
			if(CurRoleData() == null)
			{
				Debug.LogError("RoleDataProxy.GetCurRoleDataID.m_curRoleData == null");
				return 0;
			}
			return CurRoleData().roleId;
		}

		public void AddRoleData(RoleData roleData)
		{
			RoleDataList.Add(roleData);
		}

		//新增角色
		public void AddRoleData(COMMON.Surface surface)
		{
			RoleData roleData = RoleData.New();
			roleData.UpdateWithSurface(surface);
			RoleDataList.Add(roleData);
		}

		
		public void AddRoleData(Google.Protobuf.Collections.RepeatedField<COMMON.Surface> dataArray)
		{
			{
				// Snapshots the old roles so they can be matched by roleId while RoleDataList is
				// rebuilt in the server's order. Roles absent from dataArray are dropped.
				List<RoleData> tempList = new List<RoleData>();
				RoleDataList.ForEach(i => { tempList.Add(i); });
				RoleDataList.Clear();
				for(int i = 0; i < dataArray.Count; i++)
				{
					bool bExist = false;
					int findIndex = 0;
					for(int j = 0; j < tempList.Count; j++)
					{
						if(dataArray[i].RoleId == tempList[j].roleId)
						{
							findIndex = j;
							bExist = true;
						}
					}
					// A known role is updated in place rather than replaced, so other holders of
					// that object see the new values. Unknown ids get a new RoleData.
					if(bExist)
					{
						RoleData roleData = tempList[findIndex];
						roleData.UpdateWithSurface(dataArray[i]);
						RoleDataList.Add(roleData);
					}
					else
					{
						RoleData roleData = RoleData.New();
						roleData.UpdateWithSurface(dataArray[i]);
						RoleDataList.Add(roleData);
					}
				}
			}
			// Re-resolves the current role because the list has been rebuilt; a vanished
			// LastRoleID falls back to the first role.
			m_curRoleData = GetRoleDataByID(LastRoleID);
		}

		//初始化QuickSDK角色信息
		public void InitQuickSDKRoleInfo()
		{
			// Created once with fixed placeholder values; later calls refresh only the role id
			// from PlayerID.
			if(QuickSDKGameRoleInfo == null)
			{
				QuickSDKGameRoleInfo = new GameRoleInfo();
				QuickSDKGameRoleInfo.gameRoleBalance = "0";	//角色余额
				QuickSDKGameRoleInfo.gameRoleID = PlayerID.ToString();	//角色id
				QuickSDKGameRoleInfo.gameRoleLevel = "1";	//角色等级
				QuickSDKGameRoleInfo.gameRoleName = "钱多多";	//角色名
				QuickSDKGameRoleInfo.partyName = "同济会";	//帮派名
				QuickSDKGameRoleInfo.serverID = "1"; //区服id
				QuickSDKGameRoleInfo.serverName = "火星服务器"; //区服名字
				QuickSDKGameRoleInfo.vipLevel = "1"; //角色vip等级
				QuickSDKGameRoleInfo.roleCreateTime = "roleCreateTime";
				QuickSDKGameRoleInfo.gameRoleGender = "男";
				QuickSDKGameRoleInfo.gameRolePower = "38";
				QuickSDKGameRoleInfo.partyId = "1100";
				QuickSDKGameRoleInfo.professionId = "11";
				QuickSDKGameRoleInfo.profession = "法师";
				QuickSDKGameRoleInfo.partyRoleId = "1";
				QuickSDKGameRoleInfo.partyRoleName = "帮主";
				QuickSDKGameRoleInfo.friendlist = "无";
			}
			else
			{
				QuickSDKGameRoleInfo.gameRoleID = PlayerID.ToString();	//选择角色后跟新信息
			}
		}


		public bool IsStarEnough(int count)
		{
			// Zero or negative costs always pass. Example: with 5 stars, a count of 5 passes and a
			// count of 6 fails.
			if (count <= 0)
			{
				return true;
			}

			if ((m_curRoleData.star - count) >= 0)
			{
				return true;
			}

			return false;
		}

		//消费星星
		public bool ExpendStar(int count)
		{
			// Outside console game mode nothing is spent here and false is returned.
			if(!AppConst.ConsoleGameMode)
				return false;
			
			//客户端先预判一下够不够消费
			if (IsStarEnough(count))
			{
				//直接扣掉
				m_curRoleData.star -= count;
				return true;
			}

			return false;
		}

		//check学习过的
		public bool IsLearnedHandbook(int handbook)
		{
			// Linear scan of the current role's learned ids.
			for(int i = 0; i < m_curRoleData.learnHandbookList.Count; ++i)
			{
				if(m_curRoleData.learnHandbookList[i] == handbook)
				{
					return true;
				}
			}
			return false;
		}
	
		//学习海洋生物图鉴
		public void AddLearnCreatureCount(int handbookID)
		{
			if(!AppConst.ConsoleGameMode)
				return;

			// Learned ids go into learnHandbookList, while bookList and bookUnixList grow together
			// as paired id and Unix time entries. The handbook library and listeners are then
			// told, and the state is saved.
			m_curRoleData.learnHandbookList.Add(handbookID);
			m_curRoleData.bookList.Add((uint)handbookID);
			m_curRoleData.bookUnixList.Add((ulong)Common.Utils.GetCurrentUnixTime());
			Core.TSingleton<ProxyManager>.GetInstance().GetProxyByType<HandbookProxy>().GetHandbookLibrary().StudyHandbook(handbookID);
			Core.EventDispatcher.TriggerEvent<int>("Handbook.ResponseStudyHandbook",handbookID);
			SaveData(LocalDataConfigFileName);
		}

		//复习海洋图鉴
		public void AddReviseCreatureCount(int handbookID)
		{
			if(!AppConst.ConsoleGameMode)
				return;

			// Only ids present in the creature reward table are recorded. A review adds to
			// bookList and bookUnixList but not to learnHandbookList.
			OceanCreatureRewardBean reward = ExcelParser.DataMgrBase<OceanCreatureRewardMgr>.instance.GetDataById(handbookID);
			if(reward == null)
				return;
			
			m_curRoleData.bookList.Add((uint)handbookID);
			m_curRoleData.bookUnixList.Add((ulong)Common.Utils.GetCurrentUnixTime());

			SaveData(LocalDataConfigFileName);
		}

		//增加当前角色比赛数
		public void AddRaceNumCount()
		{
			if(!AppConst.ConsoleGameMode)
				return;
			
			m_curRoleData.raceNum += 1;
			m_curRoleData.raceNumAll += 1;
			SaveData(LocalDataConfigFileName);
		}

		//增加当前角色答题正确数
		public void AddQuestionRight(int count)
		{
			if(!AppConst.ConsoleGameMode)
				return;

			// Unlike AddQuestionAll, this does not save; the value reaches the file on the next
			// save.
			m_curRoleData.questionRight += (uint)count;
		}

		//增加当前角色答题数
		public void AddQuestionAll(int count)
		{
			if(!AppConst.ConsoleGameMode)
				return;

			m_curRoleData.questionAll += (uint)count;
			SaveData(LocalDataConfigFileName);
		}


		public void	AddGoodsWithResID(int resID,int num)
		{
			if(!AppConst.ConsoleGameMode)
				return;

			// Stars and shells add num directly; any resID other than shell, star or exp is
			// ignored.
			if(resID == GoodsResId.shell)
			{//贝壳
				m_curRoleData.shell += num;
			}
			else if(resID == GoodsResId.star)
			{//星星
				m_curRoleData.star += num;
			}
			else if(resID == GoodsResId.exp)
			{//经验值
				m_curRoleData.exp += (ulong)num;

				//判断角色是否升级
				while( m_curRoleData.exp >= ExcelParser.DataMgrBase<LevelExpMgr>.instance.GetDataById(m_curRoleData.level).Exp)
				{
					m_curRoleData.exp -= ExcelParser.DataMgrBase<LevelExpMgr>.instance.GetDataById(m_curRoleData.level).Exp;
					m_curRoleData.level++;
				}
			}
		}
		
		//海洋怪物奖刷新(rank名次)
		public void AddMonsterReward(int rank)
		{
			if(!AppConst.ConsoleGameMode)
				return;

			// Rank is zero-based while reward rows start at id 1, so rank 0 reads row 1; a missing
			// row gives nothing.
			OceanMonsterRewardBean reward = ExcelParser.DataMgrBase<OceanMonsterRewardMgr>.instance.GetDataById(rank + 1);
			if(reward == null)
				return;

			// Each of the four item slots is granted only when its item id is positive, through
			// AddGoodsWithResID.
			if(reward.Item1 > 0)
			{
				AddGoodsWithResID(reward.Item1,reward.Num1);
			}
			if(reward.Item2 > 0)
			{
				AddGoodsWithResID(reward.Item2,reward.Num2);
			}
			if(reward.Item3 > 0)
			{
				AddGoodsWithResID(reward.Item3,reward.Num3);
			}
			if(reward.Item4 > 0)
			{
				AddGoodsWithResID(reward.Item4,reward.Num4);
			}
		}
		#endregion
	}	
}
