/*
 * Holds the whole game state in static fields, grouped under nested classes for the player, the
 * robots (Npc), labs, the shared world and news, and offers helpers that change those values with
 * caps and UI refresh. Per-robot data lives in parallel lists indexed by robot id, while Npcs
 * holds the ids that exist. On start the component either loads every field from PlayerPrefs and
 * pads lists to the current config sizes, or builds a fresh game and saves it at once. InitOther
 * must follow Load or InitData, because it builds the nested talent and study views from the lists
 * those methods replace. Saving happens on request and whenever the app is paused.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Only the Unity callbacks Start and OnApplicationPause and the SaveGame button method need an
/// instance. Everything else is static, so the data outlives scene changes and is reached as
/// GameData.X from anywhere.
/// </summary>
public class GameData : MonoBehaviour {

    #region data

	/// <summary>
	/// Prefix put in front of every per-save PlayerPrefs key; Start sets it to "0" before loading.
	/// The keys "DearPlayer", "LeaveGame_Time" and "repair_techchange" are written without it.
	/// </summary>
	public static string SaveIndex="0";
	/// <summary>
	/// Robot ids currently in the game. Each value is an index into the GameData.Npc lists, so
	/// loops here run over Npcs and look up State, WorkId and the rest by that id, not by list
	/// position.
	/// </summary>
	public static List<int> Npcs=new List<int>();//Npc,PrefabIndex保存前只累加，读取后从最低位算起，考dismiss
	/// <summary>
	/// Scalar and list fields for the single player. InitData and InitData2 reset them and Load
	/// overwrites them, so the initializers here only matter before one of those runs.
	/// </summary>
	public class Player{//注意所有变量赋值原始数据都在InitData()里
		public static string Name="Dea";
		public static long Money=0;//long类型的数据在SharedPreferences中无法直接保存，会变成String类型，所以用到它的数据不要使用GameRequest保存
		public static long AllMoney=0;
		public static long MonthMoney=0;
		public static long LastYearMoney=0;
		public static long YearMoney=0;
		public static int Gem=0;
		public static int AllGem=0;
		public static int IsProduceNpc=0;//0表示等于空闲，1表示生产中，2表示可以取出了
		public static string ProduceNpc_Time=string.Empty;
		public static int ResearchTechId=-1;//0表示等于空闲，1表示研究中，2表示可以取出了
		public static string Research_Time=string.Empty;
		public static List<int> EarnUnlock=new List<int>();
		public static List<int> StudyUnlock=new List<int>();
		public static List<int> TechUnlock=new List<int>();
		public static int AwardLeftTime=180;//秒---------------weight
		public static int ShareAwardLeft=3;
		public static List<int> Goal=new List<int>();//0-未开始，1-开始，2-已结束
		public static List<int> LabBuildId=new List<int>();//0-未开始，-1-需要修复，1-2秒，2-8小时，3-1天，4-3天，5-5天，6-7天，7-10天，8-14天
		public static List<string> LabBuild_Time=new List<string>();//finish表示完成
		public static int IsViewAD_ReduceProduceTime=-1;//在看广告减时一分钟,-1表示没看,0自动开始，1暂停，2已开始
		public static int IsViewAD_ReduceResearchTime=-1;
		public static float[] RobotPower=new float[5];
		public static int IsFirstRobotGotoWork=0;//判断是否是第一个机器人找到了工作,0-否，1-是但没有打开界面，2-是且已打开界面
		public static int NotPayTaxCount=0;
		public static float TaxFactor=0;//0表示等于未生效
		public static int AutoStudyNpc=1;//-1表示初始状态需要在生产之前手动学习，0表示不自动学习生产后，1表示自动学习生产后
		public static string Chou_Time=string.Empty;//空闲状态可以抽卡
		public static float MaxConsciousness=0;//历史最高良知
		public static int MaxConsciousnessNpcNum=0;//良知0以上机器人的数量
		public static int UnlockTechNum=0;//已解锁科技的数量
		public static int BlackAwardLeftTime=60;
		public static int GuideTipIndex=0;//当前显示的新手引导内容
		public static int BuyCompanyNum=0;//收购dark公司的次数
		public static int PayTaxCount=0;
		public static float CurShare=100;//单位：%
		public static List<string> EventRecord=new List<string>();//记载大事件发生时间
		public static int IntoLabCount=0;
		public static int AllDone=0;
		public static string RobotNoError=string.Empty;
		public static int GetFocusAward=0;
		public static long Energy=0;
		public static long TempEnergy=0;
		public static long AllEnergy=0;
		public static long AllKillArmy=0;
		public static int PlayerRace=0;
		public static int[] RaceRelationship=new int[4];
		public static int[] BattleRecord=new int[4];
		public static int PartnerRace=0;
		public static int PartnerLeftTime=0;
		public static int CurEventId=0;
		public static List<int> FutureTechUnlock=new List<int>();
		public static int ResearchFutureTechId=-1;
		public static string ResearchFutureTech_Time=string.Empty;
		public static int[] SoldierCount=new int[3];
		public static int[] SoldierLevel=new int[3];
		public static int[] HeroCount=new int[3];
		public static int[] HeroLevel=new int[3];
		public static string LeaveGame_Time=string.Empty;
	}
	/// <summary>
	/// Parallel lists indexed by robot id: entry i of every list describes the same robot. Adding
	/// or removing a robot must touch each list together, or later lookups by id go out of range or
	/// read another robot's data.
	/// </summary>
	public class Npc{//List类型比较容易保存
		public static List<string> Name=new List<string>();
		public static List<int> PrefabId=new List<int>();//执行逻辑用
		public static List<int> InfoId=new List<int>();//与Npcs里的i起始值对齐，只在InitData,Npc增删时需要保存
		public static List<int> curEnergy=new List<int>();
		public static List<int> maxEnergy=new List<int>();
		public static List<float> curStudy=new List<float>();
		public static List<float> maxStudy=new List<float>();
		public static List<float> Ability=new List<float>();
		public static List<float> Consciousness=new List<float>();
		public static List<int> Lab=new List<int>();//-1--不在研究所内
		public static List<int> State=new List<int>();//0-Lab,1-Lab Waiting,2-Open Market,3-Company
		public static List<int> ErrorState=new List<int>();//-1-正常，0-故障，1-刚治愈(忽略良知影响)
		/// <summary>
		/// Not saved itself. InitOther fills it with the three LabNStudied lists as shared
		/// references, so LabStudiedMark[lab][id]=1 writes straight into the list that Save stores.
		/// </summary>
		public static List<List<int>> LabStudiedMark=new List<List<int>>();//需要先赋值<3,2,15>,0表示没被学习过。不要用bool
		public static List<int> Lab0Studied=new List<int>();
		public static List<int> Lab1Studied=new List<int>();
		public static List<int> Lab2Studied=new List<int>();
		public static List<int> WorkId=new List<int>();//-1表示未就业，0表示在硬件市场，1表示在信息市场，2表示在户外市场
		public static List<int> WorkPlaceId=new List<int>();//0表示还未进入工作地
		public static List<int> WorkState=new List<int>();//在GetNpcInfo赋值,0-正在翘班，1-没在翘班
		public static List<int> WorkIncome=new List<int>();
		public static List<string> StartWork_Time=new List<string>();//开始工作
		/// <summary>
		/// Built by InitOther from Talent0Level to Talent4Level in that order, so Talent[i][id] is
		/// the level of talent i. TalentExp is built the same way from the five Exp lists.
		/// </summary>
		public static List<List<int>> Talent=new List<List<int>>();//需要先赋值<5,15>
		public static List<int> Talent0Level=new List<int>();
		public static List<int> Talent1Level=new List<int>();
		public static List<int> Talent2Level=new List<int>();
		public static List<int> Talent3Level=new List<int>();
		public static List<int> Talent4Level=new List<int>();
		public static List<List<int>> TalentExp=new List<List<int>>();//需要先赋值<5,15>
		public static List<int> Talent0Exp=new List<int>();//等级是0-4，与UI的1-5区别
		public static List<int> Talent1Exp=new List<int>();
		public static List<int> Talent2Exp=new List<int>();
		public static List<int> Talent3Exp=new List<int>();
		public static List<int> Talent4Exp=new List<int>();
		public static List<string> UpgradeWork_Time=new List<string>();
		public static List<int> UpgradeWorkId=new List<int>();//-1未找到，0至5需要今后扩展
		public static List<int> CompanyId=new List<int>();//-1不在公司，0..
		public static List<int> CompanyPostId=new List<int>();//-1表示未录用,0-Employee，1-Func，2-Leader
		public static List<int> CompanySalary=new List<int>();
		public static List<int> ErrorCoolDown=new List<int>();//故障冷却,不需进位保存
	}
	/// <summary>
	/// Per-lab arrays indexed by lab id. NpcId holds the robot id in that lab, or -1 when the lab
	/// is empty. VerifyData("Lab") grows all three arrays together when the config lists more labs.
	/// </summary>
	public class Lab{
		public static int[] Unlock=new int[]{1,0,0};//列表装两个二进制:出租，设备
		public static int[] NpcId=new int[]{0,-1,-1};
		public static int[] Ashcan=new int[3];
	}
	/// <summary>
	/// World values shared by all robots. WorldTimeGo shows Time as a carry chain from slot 4 up to
	/// the year in slot 0. The company lists are indexed by company id and are padded together by
	/// VerifyData("World_Company").
	/// </summary>
	public class World{//人类世界公共数据
		public static int[] Time=new int[]{2030,1,1,1,1};//东应该是12个月，每月就15天了
		public static float[] HumanReplyExp=new float[5];
		public static int[] HumanReplyLevel=new int[5];
		public static float[] HumanObstacle=new float[5];
		public static float[] HumanDealCostFactor=new float[]{1,1,1,1,1};//价格影响因子
		public static string[] HumanDealTime=new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
		public static List<float> CompanyBuyProgress=new List<float>();
		public static List<int> CompanyBonus=new List<int>();
		public static List<long> CompanyPrice=new List<long>();
		/// <summary>
		/// Text copy of CompanyPrice used only for storage. Save rebuilds it from CompanyPrice and
		/// Load parses it back, so game code changes CompanyPrice, not this list.
		/// </summary>
		public static List<string> CompanyPrice_S=new List<string>();
		public static List<int> CompanyRobotId=new List<int>();//-1-无，内容为NpcId
		public static List<int> CompanyRobotState=new List<int>();//-1-无，0-黑，1-白
		public static List<string> StartGetCompanyBlackTechTime=new List<string>();
		public static List<string> StartIntoCompanyLeaderTime=new List<string>();
		public static List<int> CompanyInterviewRobotId=new List<int>();//内容为NpcId
		public static List<string> CompanyName=new List<string>();
		public static List<int> GetCompanyBlackAward=new List<int>();
		public static List<int> CompanyRobotGetSharesCount=new List<int>();//-1-无
		public static List<int> CompanyReduceTime=new List<int>();
		public static List<int> WorkIncome=new List<int>();
		public static List<int> OtherRaceID=new List<int>();
		public static int[] RaceFighting=new int[4];
		public static int[] RaceArmy=new int[4];
		public static int Game2StartYear=0;
	}
	/// <summary>
	/// Parallel lists with one entry per news item. Save and Load store each list separately, so
	/// entries must be added and removed in step.
	/// </summary>
	public class News{//新闻数据
		public static List<string> Info=new List<string>();
		public static List<int> State=new List<int>();
		public static List<int> EffectType=new List<int>();
		public static List<int> Effect=new List<int>();
		public static List<string> CreateTime=new List<string>();
		public static List<float> EffectiveTime=new List<float>();
	}

    #endregion

    #region public methods

	/// <summary>
	/// Button-facing save: writes everything through Save, then shows a localized confirmation
	/// through GameLogic.SystemMsg.
	/// </summary>
	public void SaveGame(){
		Save();
		GameLogic.SystemMsg(LanguageBase.GetString(478));
	}

	/// <summary>
	/// Advances the world clock by one step in slot 4 and carries upward: slot 4 past 5 bumps slot
	/// 3, slot 3 past 15 bumps slot 2, slot 2 past 4 bumps slot 1, and slot 1 past 12 bumps the
	/// year in slot 0. Each overflowing slot is reset to the matching GameDefine.worldStartTime
	/// entry. The checks run in this order within one call, so a single step can ripple all the way
	/// up. For example, slot 4 at 5 with slot 3 at 15 moves slot 3 to 16, and the next check
	/// catches that in the same call.
	/// </summary>
	public static void WorldTimeGo(){
		GameData.World.Time[4]++;
		if(GameData.World.Time[4]>5){
			GameData.World.Time[3]++;//是Day
			GameData.World.Time[4]=GameDefine.worldStartTime[4];
		}
		if(GameData.World.Time[3]>15){//15天
			GameData.World.Time[2]++;//Month
			GameData.World.Time[3]=GameDefine.worldStartTime[3];
		}
		if(GameData.World.Time[2]>4){
			GameData.World.Time[1]++;
			GameData.World.Time[2]=GameDefine.worldStartTime[2];
		}
		if(GameData.World.Time[1]>12){
			GameData.World.Time[0]++;
			GameData.World.Time[1]=GameDefine.worldStartTime[1];
		}
	}

	/// <summary>
	/// Advances only the year slot and leaves the lower slots as they are. GetEnergyScale and both
	/// DevelopScale lookups depend only on that year.
	/// </summary>
	public static void WorldTimeGo2(){
		GameData.World.Time[0]++;
	}

    #endregion

    #region player methods

	/// <summary>
	/// Adds to Money and clamps it at GameDefine.maxMoney. AllMoney, the lifetime total, grows only
	/// for positive amounts and only when the new balance did not hit the cap. The top bar is then
	/// refreshed and the change animation plays, with GameLogic.IsGetBigMoney passed along.
	/// </summary>
	public static void SetMoney(int add){
		 GameData.Player.Money+=add;
		 if(GameData.Player.Money>GameDefine.maxMoney){
			GameData.Player.Money=GameDefine.maxMoney;
		 }else if(add>0){
			GameData.Player.AllMoney+=add;
		 }
		 GameLogic.RefreshInformation();
		 GameLogic.PlayUIAni(1,add,GameLogic.IsGetBigMoney);
	}

	/// <summary>
	/// Long version of SetMoney for amounts past the int range. Here AllMoney gains every positive
	/// amount before the cap is applied, so a capped gain still adds its full amount to AllMoney.
	/// The animation goes through PlayUIAni_L.
	/// </summary>
	public static void SetMoney_L(long add){
		 GameData.Player.Money+=add;
		 if(add>0){
			GameData.Player.AllMoney+=add;
		 }
		 if(GameData.Player.Money>GameDefine.maxMoney){
			GameData.Player.Money=GameDefine.maxMoney;
		 }
		 GameLogic.RefreshInformation();
		 GameLogic.PlayUIAni_L(1,add,GameLogic.IsGetBigMoney);
	}

	/// <summary>
	/// -1 is reserved as a reset signal: it zeroes MonthMoney and leaves YearMoney alone. Any other
	/// value, negative ones included, is added to both running totals.
	/// </summary>
	public static void SetMonthMoney(int add){
		if(add==-1){
			GameData.Player.MonthMoney=0;
		}else{
			GameData.Player.MonthMoney+=add;
			GameData.Player.YearMoney+=add;
		}
	}

	/// <summary>
	/// Same as SetMonthMoney for long amounts, with the same -1 reset rule.
	/// </summary>
	public static void SetMonthMoney_L(long add){
		if(add==-1){
			GameData.Player.MonthMoney=0;
		}else{
			GameData.Player.MonthMoney+=add;
			GameData.Player.YearMoney+=add;
		}
	}

	/// <summary>
	/// Adds to Gem with an upper cap of GameDefine.maxGem and no lower bound. The active scene
	/// decides which UI is refreshed. In the scene named "game", GameLogic redraws, animates and
	/// runs CheckCanChou. Any other scene goes through GameLogic2, with the big-amount flag fixed
	/// at false.
	/// </summary>
	public static void SetGem(int add){
		 GameData.Player.Gem+=add;
		 if(GameData.Player.Gem>GameDefine.maxGem){
			GameData.Player.Gem=GameDefine.maxGem;
		 }
		 if(SceneManager.GetActiveScene().name=="game"){
			GameLogic.RefreshInformation();
			GameLogic.PlayUIAni(2,add,GameLogic.IsGetBigMoney);
			GameLogic.CheckCanChou();
		 }else{
			GameLogic2.RefreshInformation();
			GameLogic2.PlayUIAni(2,add,false);
		 }
	}

	/// <summary>
	/// Lifetime gem counter, changed directly with no cap and no UI refresh.
	/// </summary>
	public static void SetAllGem(int add){
		 GameData.Player.AllGem+=add;
	}

	/// <summary>
	/// Adds to a robot's current energy and caps it at that robot's maxEnergy. There is no lower
	/// bound, so a negative add can take it below zero.
	/// </summary>
	public static void SetNpcCurEnergy(int npcID,int add){
		GameData.Npc.curEnergy[npcID]+=add;
		if(GameData.Npc.curEnergy[npcID]>GameData.Npc.maxEnergy[npcID]){
			GameData.Npc.curEnergy[npcID]=GameData.Npc.maxEnergy[npcID];
		}
	}

	/// <summary>
	/// Adds study progress, caps it at maxStudy, and once it equals maxStudy marks the robot as
	/// having studied in its current lab. The robot must be in a lab, because Lab[npcID] indexes
	/// LabStudiedMark, which holds three lists, and -1 would throw. Example: curStudy 8, maxStudy
	/// 10 and add 3 give 11, which is clamped to 10; that equals the maximum, so the mark becomes
	/// 1.
	/// </summary>
	public static void SetNpcCurStudy(int npcID,float add){
		GameData.Npc.curStudy[npcID]+=add;
		if(GameData.Npc.curStudy[npcID]>GameData.Npc.maxStudy[npcID]){
			GameData.Npc.curStudy[npcID]=GameData.Npc.maxStudy[npcID];
		}
		if(GameData.Npc.curStudy[npcID]==GameData.Npc.maxStudy[npcID]){
			GameData.Npc.LabStudiedMark[GameData.Npc.Lab[npcID]][npcID]=1;
		}
	}

    #endregion

    #region lab methods

	/// <summary>
	/// Puts a robot into newLab in the waiting state and writes it into that lab's slot, whatever
	/// the slot held before. When the robot came from another lab (oldLab &gt;= 0), the old slot is
	/// freed, the old lab is marked studied and curStudy restarts at 0. A robot arriving from
	/// outside keeps its curStudy.
	/// </summary>
	public static void SetNpctoLab(int npcID,int newLab,int oldLab){
		GameData.Npc.Lab[npcID]=newLab;
		GameData.Npc.State[npcID]=1;//Lab Waiting
		GameData.Lab.NpcId[newLab]=npcID;
		if(oldLab>=0){
			GameData.Lab.NpcId[oldLab]=-1;
			GameData.Npc.LabStudiedMark[oldLab][npcID]=1;
			GameData.Npc.curStudy[npcID]=0;
		}
	}

	/// <summary>
	/// Moves a robot out of oldLab into the open market: its lab becomes -1, the slot is freed and
	/// the lab is marked studied. curStudy is left as it is, and oldLab must be a valid lab index.
	/// </summary>
	public static void SetNpcLeaveLab(int npcID,int oldLab){
		GameData.Npc.Lab[npcID]=-1;
		GameData.Npc.State[npcID]=2;//open market
		GameData.Lab.NpcId[oldLab]=-1;
		GameData.Npc.LabStudiedMark[oldLab][npcID]=1;
	}

	/// <summary>
	/// Marks lab labId as studied for the robot without changing its lab or state.
	/// </summary>
	public static void SetNpcStudiedMark(int npcID,int labId){
		GameData.Npc.LabStudiedMark[labId][npcID]=1;
	}

	/// <summary>
	/// Counts robots by State: 0 goes to num[0], 1 goes to num[1], and every other value, including
	/// the company state 3, goes to num[2].
	/// </summary>
	public static int[] GetNpcNum(){
		//返回item.Length是3的数组
		int[] num=new int[3];
		foreach(int i in Npcs){
			if(GameData.Npc.State[i]==0){
				num[0]++;//在实验室
			}else if(GameData.Npc.State[i]==1){
				num[1]++;//正在进入实验室
			}else{
				num[2]++;//在开放市场
			}
		}
		return num;
	}

	/// <summary>
	/// Counts robots in the open market (State 2) whose WorkId equals workType. Robots in other
	/// states are skipped whatever their WorkId.
	/// </summary>
	public static int GetNpcNumByWorkType(int workType){
		int num=0;
		foreach(int i in Npcs){
			if(GameData.Npc.State[i]==2&&GameData.Npc.WorkId[i]==workType){
				num++;
			}
		}
		return num;
	}

	/// <summary>
	/// Localized name of a lab, looked up from its name id in GameConfig.Lab.
	/// </summary>
	public static string GetLabName(int labID){
		return LanguageBase.GetString(GameConfig.Lab.NameId[labID]);
	}

    #endregion

    #region npc methods

	/// <summary>
	/// Returns the ids with the given state, in the same order as Npcs; the list is empty if none
	/// match.
	/// </summary>
	public static List<int> GetNpcByState(int state){
		List<int> iList=new List<int>();
		foreach(int i in Npcs){
			if(GameData.Npc.State[i]==state){
				iList.Add(i);
			}
		}
		return iList;
	}

	/// <summary>
	/// Localized name for a robot state through GameDefine.NpcStateNameId. The state must be a
	/// valid index into that table.
	/// </summary>
	public static string GetStateName(int state){
		return LanguageBase.GetString(GameDefine.NpcStateNameId[state]);
	}

	/// <summary>
	/// Parses each string into a long; Load uses this to rebuild CompanyPrice. long.Parse throws on
	/// text that is not a whole number, so every entry must come from ChangeLongListToStringList or
	/// from the config.
	/// </summary>
	public static List<long> ChangeStringListToLongList(List<string> s){//剩多少时间：ToString()
		 List<long> l=new List<long>();
		 for(int i=0;i<s.Count;i++){
			  l.Add(long.Parse(s[i]));
		 }
		 return l;
	}

	/// <summary>
	/// Turns each long into its decimal text so that PlayerPrefsX can store the list as a string
	/// array.
	/// </summary>
	public static List<string> ChangeLongListToStringList(List<long> l){
		 List<string> s=new List<string>();
		 for(int i=0;i<l.Count;i++){
			  s.Add(l[i].ToString());
		 }
		 return s;
	}

	/// <summary>
	/// Widens each int to float; InitData uses this to seed CompanyBuyProgress from the integer
	/// config array.
	/// </summary>
	public static List<float> ChangeIntArrayToFloatList(int[] ia){
		List<float> fL=new List<float>();
		for(int i=0;i<ia.Length;i++){
			fL.Add((float)ia[i]);
		}
		return fL;
	}

	/// <summary>
	/// A non-empty entry in World.CompanyName is a custom name and is returned as is. Otherwise the
	/// localized default from GameConfig.Company is used. VerifyData pads with empty entries, so
	/// padded companies show the default.
	/// </summary>
	public static string GetCompanyName(int companyId){
		if(GameData.World.CompanyName[companyId]!=string.Empty){//公司改名了
			return GameData.World.CompanyName[companyId];
		}
		return LanguageBase.GetString(GameConfig.Company.NameId[companyId]);
	}

	/// <summary>
	/// Counts the talents in which the robot's level is at least needLv, then compares that count
	/// with needCount. Example: levels {2,0,3,1,4} with needLv 2 give a count of 3, so needCount 3
	/// passes and needCount 4 fails. Talent must already be built by InitOther.
	/// </summary>
	public static bool IsNpcTalentLvEnough(int npcId,int needCount,int needLv){
		 int count=0;
		 for(int i=0;i<GameData.Npc.Talent.Count;i++){
			  if(GameData.Npc.Talent[i][npcId]>=needLv){
				  count++;
			  }
		 }
		if(count>=needCount){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Share of goals that are started or finished (value &gt;= 1), leaving out the two goal
	/// indices that Repair forces to 1 on every load. Example: 10 goals leave 8 counted after the
	/// exclusions, and 6 of them at 1 or 2 give 0.75. With no counted goals the result is 0f/0f,
	/// which is NaN.
	/// </summary>
	public static float GetAllGoalProgress(){
		float count=0;
		float findCount=0;
		for(int i=0;i<GameData.Player.Goal.Count;i++){
			if(i!=GameDefine.NeedRepair_GoalIndex01&&i!=GameDefine.NeedRepair_GoalIndex02){
				if(GameData.Player.Goal[i]>=1){
					findCount++;
				}
				count++;
			}
		}
		return findCount/count;
	}

    #endregion

    #region game2 methods

	/// <summary>
	/// Gems the current money could buy: Money divided by GameDefine.exchangeGemFactor, truncated
	/// to int, then held between 0 and GameDefine.exchangeGem_Max. Example with a factor of 1000:
	/// 12,345 money gives 12 gems, and a negative balance gives 0.
	/// </summary>
	public static int GetCanExchangeGem(){
		int CanGem=(int)(GameData.Player.Money/GameDefine.exchangeGemFactor);
		if(CanGem>GameDefine.exchangeGem_Max){
			CanGem=GameDefine.exchangeGem_Max;
		}
		if(CanGem<0){
			CanGem=0;
		}
		return CanGem;
	}

	/// <summary>
	/// Game2 counterpart of SetMoney for Energy, sharing the GameDefine.maxMoney cap. AllEnergy
	/// grows only on positive changes that do not hit the cap, and only the GameLogic2 display is
	/// refreshed.
	/// </summary>
	public static void SetEnergy(int add){
		 GameData.Player.Energy+=add;
		 if(GameData.Player.Energy>GameDefine.maxMoney){
			GameData.Player.Energy=GameDefine.maxMoney;
		 }else if(add>0){
			GameData.Player.AllEnergy+=add;
		 }
		 GameLogic2.RefreshInformation();
	}

	/// <summary>
	/// Long version of SetEnergy. AllEnergy gets every positive amount before the cap is applied.
	/// </summary>
	public static void SetEnergy_L(long add){
		 GameData.Player.Energy+=add;
		 if(add>0){
			GameData.Player.AllEnergy+=add;
		 }
		 if(GameData.Player.Energy>GameDefine.maxMoney){
			 GameData.Player.Energy=GameDefine.maxMoney;
		 }
		 GameLogic2.RefreshInformation();
	}

	/// <summary>
	/// Adds to TempEnergy with an upper cap only; it has no lifetime total and no UI refresh.
	/// </summary>
	public static void SetTempEnergy(int add){
		 GameData.Player.TempEnergy+=add;
		 if(GameData.Player.TempEnergy>GameDefine.Player_maxTempEnergy){
			GameData.Player.TempEnergy=GameDefine.Player_maxTempEnergy;
		 }
	}

	/// <summary>
	/// Lifetime kill counter; zero and negative values are ignored.
	/// </summary>
	public static void SetKillArmy(int add){
		if(add>0){
			GameData.Player.AllKillArmy+=add;
		}
	}

	/// <summary>
	/// Stamps the local time as "yyyy-MM-dd HH:mm:ss" under a key with no SaveIndex prefix. Load
	/// reads the same unprefixed key into Player.LeaveGame_Time.
	/// </summary>
	public static void SetLeaveGameTime(){
		PlayerPrefs.SetString("LeaveGame_Time",DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
	}

	/// <summary>
	/// Changes one race's army size and keeps it within 0 to GameDefine.maxRaceArmy. Indices
	/// outside the array, including -1 for the player, are ignored instead of throwing. Example:
	/// army 90, a cap of 100 and add 25 give 115, which is stored as 100.
	/// </summary>
	public static void SetRaceArmy(int race,int add){
		if(race>=GameData.World.RaceArmy.Length){
			return;
		}
		if(race<0){//暂定race==-1为玩家
			return;
		}
		GameData.World.RaceArmy[race]+=add;
		if(GameData.World.RaceArmy[race]>GameDefine.maxRaceArmy){
			GameData.World.RaceArmy[race]=GameDefine.maxRaceArmy;
		}
		if(GameData.World.RaceArmy[race]<0){
			GameData.World.RaceArmy[race]=0;
		}
	}

	/// <summary>
	/// Same rules as SetRaceArmy for the fighting value, capped at GameDefine.maxRaceFighting.
	/// </summary>
	public static void SetRaceFighting(int race,int add){
		if(race>=GameData.World.RaceFighting.Length){
			return;
		}
		if(race<0){//暂定race==-1为玩家
			return;
		}
		GameData.World.RaceFighting[race]+=add;
		if(GameData.World.RaceFighting[race]>GameDefine.maxRaceFighting){
			GameData.World.RaceFighting[race]=GameDefine.maxRaceFighting;
		}
		if(GameData.World.RaceFighting[race]<0){
			GameData.World.RaceFighting[race]=0;
		}
	}

	/// <summary>
	/// Once a race's relationship is at or above GameDefine.maxRaceRelationship, nothing changes,
	/// even for a negative add. Below that, the value is added and floored at 0 with no upper
	/// clamp. A large add can therefore end above the maximum, and the early return then holds it
	/// there. race must be a valid index into the array.
	/// </summary>
	public static void SetRaceRelationship(int race,int add){
		if(GameData.Player.RaceRelationship[race]>=GameDefine.maxRaceRelationship){
			return;
		}
		GameData.Player.RaceRelationship[race]+=add;
		if(GameData.Player.RaceRelationship[race]<0){
			GameData.Player.RaceRelationship[race]=0;
		}
	}

	/// <summary>
	/// True once GameLogic.GetRealTimeLong(starttime) reaches timeneed. The comparison is
	/// inclusive, so reaching exactly timeneed counts as ready.
	/// </summary>
	public static bool IsTimeReady(string starttime,float timeneed){
		if(GameLogic.GetRealTimeLong(starttime)>=timeneed){
			return true;
		}
		return false;
	}

	/// <summary>
	/// awardType 0 pays money and every other value pays gems, both through the setters so that
	/// caps and UI refresh apply.
	/// </summary>
	public static void GetAward(int awardType,int num){
		 if(awardType==0){
			 SetMoney(num);
		 }else{
			 SetGem(num);
		 }
	}

	/// <summary>
	/// Changes the human response experience for one work type and moves its level at most one step
	/// per call. Gains are dropped once the level is at the last entry of HumanReplyLine.
	/// Experience above line[level] raises the level, and experience below line[level-1] lowers it.
	/// Example with lines {10,30,60}: level 0 at 8 plus 5 gives 13, above 10, so the level becomes
	/// 1. Level 1 at 12 minus 5 gives 7, below 10, so the level drops to 0.
	/// </summary>
	public static void SetHumanReplyExp(int workId,float add){
		if(add>0){
			if(GameData.World.HumanReplyLevel[workId]>=GameConfig.Human.HumanReplyLine.Length-1){
				return;
			}
		}
		GameData.World.HumanReplyExp[workId]+=add;
		if(GameData.World.HumanReplyExp[workId]>GameConfig.Human.HumanReplyLine[GameData.World.HumanReplyLevel[workId]]){
			GameData.World.HumanReplyLevel[workId]++;
		}
        if(GameData.World.HumanReplyLevel[workId]>0&&GameData.World.HumanReplyExp[workId]<GameConfig.Human.HumanReplyLine[GameData.World.HumanReplyLevel[workId]-1]){
			GameData.World.HumanReplyLevel[workId]--;
		}
		// Keeps the level inside the table and pins the experience at the top threshold when the
		// level would pass the last entry.
		if(GameData.World.HumanReplyLevel[workId]>GameConfig.Human.HumanReplyLine.Length-1){//这里注意一下，HumanReply以后有机会上到room级也保证不溢出
			GameData.World.HumanReplyLevel[workId]=GameConfig.Human.HumanReplyLine.Length-1;
			GameData.World.HumanReplyExp[workId]=GameConfig.Human.HumanReplyLine[GameData.World.HumanReplyLevel[workId]];
		}
	}

	/// <summary>
	/// Each deal raises the work type's cost factor by GameDefine.HumanDealAddCostFactor and stamps
	/// the local time of the deal; the factor never falls here.
	/// </summary>
	public static void SetHumanDealTime(int workId){
		GameData.World.HumanDealCostFactor[workId]+=GameDefine.HumanDealAddCostFactor;
		GameData.World.HumanDealTime[workId]=DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
	}

	/// <summary>
	/// The index is the number of years since GameDefine.worldStartTime[0], capped at the last
	/// entry so that later years reuse the final scale. Example: start 2030, year 2034 and a
	/// 3-entry table give index 4, which is capped to 2.
	/// </summary>
	public static float GetMoneyScale(){
		int index=GameData.World.Time[0]-GameDefine.worldStartTime[0];
		if(index>GameDefine.MoneyScale.Length-1){
			index=GameDefine.MoneyScale.Length-1;
		}
		return GameDefine.MoneyScale[index];
	}

	/// <summary>
	/// Per-robot income. In the open market, every talent with a level above 0 adds
	/// GameConfig.Work.EarnMoney[level], in full for the talent matching WorkId and at half
	/// otherwise. In a company the stored CompanySalary is used, and any other state earns 0.
	/// Example: levels {2,0,1,0,0}, WorkId 0, EarnMoney[2]=100 and EarnMoney[1]=40 give 100 + 20 =
	/// 120. The float sum is truncated to int.
	/// </summary>
	public static int GetNpcIncome(int npcId){
		float baseEarn=0;
		if(GameData.Npc.State[npcId]==2){//在户外市场
			for(int i=0;i<GameData.Npc.Talent.Count;i++){
				int talentLv=GameData.Npc.Talent[i][npcId];
				if(talentLv>0){
					if(i==GameData.Npc.WorkId[npcId]){
						baseEarn+=GameConfig.Work.EarnMoney[talentLv];
					}else{
						baseEarn+=0.5f*GameConfig.Work.EarnMoney[talentLv];
					}
				}
			}
		}else if(GameData.Npc.State[npcId]==3){//在公司
			baseEarn=GameData.Npc.CompanySalary[npcId];
		}
		return (int)baseEarn;
	}

	/// <summary>
	/// Same talent formula as GetNpcIncome for any workId, regardless of the robot's state, so
	/// callers can price a job the robot does not currently hold.
	/// </summary>
	public static int GetNpcIncomeByWorkId(int npcId,int workId){
		float baseEarn=0;
		for(int i=0;i<GameData.Npc.Talent.Count;i++){
			int talentLv=GameData.Npc.Talent[i][npcId];
			if(talentLv>0){
				if(i==workId){
					baseEarn+=GameConfig.Work.EarnMoney[talentLv];
				}else{
					baseEarn+=0.5f*GameConfig.Work.EarnMoney[talentLv];
				}
			}
		}
		return (int)baseEarn;
	}

	/// <summary>
	/// Text for a talent level: the highest index of GameConfig.Work.UpgradeNeedExp shows "Max",
	/// and lower levels show their number. Example: with 5 entries, level 4 reads "Max" and level 3
	/// reads "3".
	/// </summary>
	public static string GetTalentLv(int level){
		if(level==GameConfig.Work.UpgradeNeedExp.Length-1){
			return "Max";
		}else{
			return level.ToString();
		}
	}

	/// <summary>
	/// Random company salary. Ability and consciousness each become a bonus from 0 to 0.2. The sum
	/// of the two bonuses shifts both ends of GameDefine.NpcCompanyPayFactor, and the base salary,
	/// normal or leader (payType 1), is multiplied by a random value in that shifted range.
	/// Example: ability halfway gives 0.1 and consciousness 20 gives 0.1, so factors 0.8 and 1.2
	/// become 1.0 to 1.4. Each call draws a new value.
	/// </summary>
	public static int GetNpcCompanyPay(int npcId,int payType){//0-普通，1-带头
		float abilityScale=0.2f;
		float consciousScale=0.2f;
		float maxConscious=40;
		float ability=0;
		float consciousness=0;
		// A robot exactly at GameDefine.InterviewCondition gets 0 and one at
		// GameDefine.maxNpcAbility gets 0.2. Values outside that band are clamped below.
		ability=(GameData.Npc.Ability[npcId]-GameDefine.InterviewCondition)/(GameDefine.maxNpcAbility-GameDefine.InterviewCondition)*abilityScale;
		consciousness=GameData.Npc.Consciousness[npcId]/maxConscious*consciousScale;
		if(ability<0){
			ability=0;
		}
		if(consciousness<0){
			consciousness=0;
		}
		if(ability>abilityScale){
			ability=abilityScale;
		}
		if(consciousness>consciousScale){
			consciousness=consciousScale;
		}
		int salary=GameDefine.CompanyRobotSalary;
		if(payType==1){
			salary=GameDefine.CompanyRobotLeaderSalary;
		}
		// The float overload of Random.Range can return either end of the range; the product is
		// truncated to int.
		return (int)(salary*UnityEngine.Random.Range(GameDefine.NpcCompanyPayFactor[0]+ability+consciousness,GameDefine.NpcCompanyPayFactor[1]+ability+consciousness));
	}

	/// <summary>
	/// The index is the number of years since Game2StartYear, held between 0 and the table's last
	/// entry, so years before the start use the first scale. Example: start 2030 and year 2032 give
	/// index 2.
	/// </summary>
	public static float GetEnergyScale(){
		int index=GameData.World.Time[0]-GameData.World.Game2StartYear;
		if(index>0){
			if(index>GameDefine.EnergyScale.Length-1){
				index=GameDefine.EnergyScale.Length-1;
			}
		}else{
			index=0;
		}
		return GameDefine.EnergyScale[index];
	}

	/// <summary>
	/// Same year index rule as GetEnergyScale, read from GameDefine.DevelopScale1.
	/// </summary>
	public static float GetDevelopScale1(){
		int index=GameData.World.Time[0]-GameData.World.Game2StartYear;
		if(index>0){
			if(index>GameDefine.DevelopScale1.Length-1){
				index=GameDefine.DevelopScale1.Length-1;
			}
		}else{
			index=0;
		}
		return GameDefine.DevelopScale1[index];
	}

	/// <summary>
	/// Same year index rule as GetEnergyScale, read from GameDefine.DevelopScale2.
	/// </summary>
	public static float GetDevelopScale2(){
		int index=GameData.World.Time[0]-GameData.World.Game2StartYear;
		if(index>0){
			if(index>GameDefine.DevelopScale2.Length-1){
				index=GameDefine.DevelopScale2.Length-1;
			}
		}else{
			index=0;
		}
		return GameDefine.DevelopScale2[index];
	}

    #endregion

    #region save/load/init

	/// <summary>
	/// Writes every persisted field under SaveIndex plus a fixed key name. Long values are stored
	/// as strings, and company prices go through CompanyPrice_S. The nested LabStudiedMark, Talent
	/// and TalentExp views are not written; their component lists are, and InitOther rebuilds the
	/// views. Each key string must match the one in Load exactly, so a key such as "CurEvnetId" can
	/// only be renamed in both places together.
	/// </summary>
	public static void Save(){
		PlayerPrefsX.SetIntArray(SaveIndex+"Npcs",Npcs.ToArray());
		PlayerPrefs.SetString(SaveIndex+"Name",GameData.Player.Name);
		PlayerPrefs.SetString(SaveIndex+"Money",GameData.Player.Money.ToString());
		PlayerPrefs.SetString(SaveIndex+"AllMoney",GameData.Player.AllMoney.ToString());
		PlayerPrefs.SetString(SaveIndex+"MonthMoney",GameData.Player.MonthMoney.ToString());
		PlayerPrefs.SetString(SaveIndex+"LastYearMoney",GameData.Player.LastYearMoney.ToString());
		PlayerPrefs.SetString(SaveIndex+"YearMoney",GameData.Player.YearMoney.ToString());
		PlayerPrefs.SetInt(SaveIndex+"Gem",GameData.Player.Gem);
		PlayerPrefs.SetInt(SaveIndex+"AllGem",GameData.Player.AllGem);
		PlayerPrefs.SetInt(SaveIndex+"IsProduceNpc",GameData.Player.IsProduceNpc);
		PlayerPrefs.SetString(SaveIndex+"ProduceNpc_Time",GameData.Player.ProduceNpc_Time);
		PlayerPrefs.SetInt(SaveIndex+"ResearchTechId",GameData.Player.ResearchTechId);
		PlayerPrefs.SetString(SaveIndex+"Research_Time",GameData.Player.Research_Time);
		PlayerPrefsX.SetIntArray(SaveIndex+"EarnUnlock",GameData.Player.EarnUnlock.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"StudyUnlock",GameData.Player.StudyUnlock.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"TechUnlock",GameData.Player.TechUnlock.ToArray());
		PlayerPrefs.SetInt(SaveIndex+"AwardLeftTime",GameData.Player.AwardLeftTime);
		PlayerPrefs.SetInt(SaveIndex+"ShareAwardLeft",GameData.Player.ShareAwardLeft);
		PlayerPrefsX.SetIntArray(SaveIndex+"Goal",GameData.Player.Goal.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"LabBuildId",GameData.Player.LabBuildId.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"LabBuild_Time",GameData.Player.LabBuild_Time.ToArray());
		PlayerPrefs.SetInt(SaveIndex+"IsViewAD_ReduceProduceTime",GameData.Player.IsViewAD_ReduceProduceTime);
		PlayerPrefs.SetInt(SaveIndex+"IsViewAD_ReduceResearchTime",GameData.Player.IsViewAD_ReduceResearchTime);
		PlayerPrefsX.SetFloatArray(SaveIndex+"RobotPower",GameData.Player.RobotPower);
		PlayerPrefs.SetInt(SaveIndex+"IsFirstRobotGotoWork",GameData.Player.IsFirstRobotGotoWork);
		PlayerPrefs.SetInt(SaveIndex+"NotPayTaxCount",GameData.Player.NotPayTaxCount);
		PlayerPrefs.SetFloat(SaveIndex+"TaxFactor",GameData.Player.TaxFactor);
		PlayerPrefs.SetInt(SaveIndex+"AutoStudyNpc",GameData.Player.AutoStudyNpc);
		PlayerPrefs.SetString(SaveIndex+"Chou_Time",GameData.Player.Chou_Time);
		PlayerPrefs.SetFloat(SaveIndex+"MaxConsciousness",GameData.Player.MaxConsciousness);
		PlayerPrefs.SetInt(SaveIndex+"MaxConsciousnessNpcNum",GameData.Player.MaxConsciousnessNpcNum);
		PlayerPrefs.SetInt(SaveIndex+"UnlockTechNum",GameData.Player.UnlockTechNum);
		PlayerPrefs.SetInt(SaveIndex+"BlackAwardLeftTime",GameData.Player.BlackAwardLeftTime);
		PlayerPrefs.SetInt(SaveIndex+"GuideTipIndex",GameData.Player.GuideTipIndex);
		PlayerPrefs.SetInt(SaveIndex+"BuyCompanyNum",GameData.Player.BuyCompanyNum);
		PlayerPrefs.SetInt(SaveIndex+"PayTaxCount",GameData.Player.PayTaxCount);
		PlayerPrefs.SetFloat(SaveIndex+"CurShare",GameData.Player.CurShare);
		PlayerPrefsX.SetStringArray(SaveIndex+"EventRecord",GameData.Player.EventRecord.ToArray());
		PlayerPrefs.SetInt(SaveIndex+"IntoLabCount",GameData.Player.IntoLabCount);
		PlayerPrefs.SetInt(SaveIndex+"AllDone",GameData.Player.AllDone);
		PlayerPrefs.SetString(SaveIndex+"RobotNoError",GameData.Player.RobotNoError);
		PlayerPrefs.SetInt(SaveIndex+"GetFocusAward",GameData.Player.GetFocusAward);
		PlayerPrefsX.SetStringArray(SaveIndex+"Npc_Name",GameData.Npc.Name.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_PrefabId",GameData.Npc.PrefabId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_InfoId",GameData.Npc.InfoId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_curEnergy",GameData.Npc.curEnergy.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_maxEnergy",GameData.Npc.maxEnergy.ToArray());
		PlayerPrefsX.SetFloatArray(SaveIndex+"Npc_curStudy",GameData.Npc.curStudy.ToArray());
		PlayerPrefsX.SetFloatArray(SaveIndex+"Npc_maxStudy",GameData.Npc.maxStudy.ToArray());
		PlayerPrefsX.SetFloatArray(SaveIndex+"Npc_Ability",GameData.Npc.Ability.ToArray());
		PlayerPrefsX.SetFloatArray(SaveIndex+"Npc_Consciousness",GameData.Npc.Consciousness.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Lab",GameData.Npc.Lab.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_State",GameData.Npc.State.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_ErrorState",GameData.Npc.ErrorState.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Lab0Studied",GameData.Npc.Lab0Studied.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Lab1Studied",GameData.Npc.Lab1Studied.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Lab2Studied",GameData.Npc.Lab2Studied.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_WorkId",GameData.Npc.WorkId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_WorkPlaceId",GameData.Npc.WorkPlaceId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_WorkState",GameData.Npc.WorkState.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_WorkIncome",GameData.Npc.WorkIncome.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"Npc_StartWork_Time",GameData.Npc.StartWork_Time.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent0Level",GameData.Npc.Talent0Level.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent1Level",GameData.Npc.Talent1Level.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent2Level",GameData.Npc.Talent2Level.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent3Level",GameData.Npc.Talent3Level.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent4Level",GameData.Npc.Talent4Level.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent0Exp",GameData.Npc.Talent0Exp.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent1Exp",GameData.Npc.Talent1Exp.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent2Exp",GameData.Npc.Talent2Exp.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent3Exp",GameData.Npc.Talent3Exp.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_Talent4Exp",GameData.Npc.Talent4Exp.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"Npc_UpgradeWork_Time",GameData.Npc.UpgradeWork_Time.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_UpgradeWorkId",GameData.Npc.UpgradeWorkId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_CompanyId",GameData.Npc.CompanyId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_CompanyPostId",GameData.Npc.CompanyPostId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_CompanySalary",GameData.Npc.CompanySalary.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Npc_ErrorCoolDown",GameData.Npc.ErrorCoolDown.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"Lab_Unlock",GameData.Lab.Unlock);
		PlayerPrefsX.SetIntArray(SaveIndex+"Lab_NpcId",GameData.Lab.NpcId);
		PlayerPrefsX.SetIntArray(SaveIndex+"Lab_Ashcan",GameData.Lab.Ashcan);
		PlayerPrefsX.SetIntArray(SaveIndex+"WorldTime",GameData.World.Time);
		PlayerPrefsX.SetFloatArray(SaveIndex+"World_HumanReplyExp",GameData.World.HumanReplyExp);
		PlayerPrefsX.SetIntArray(SaveIndex+"World_HumanReplyLevel",GameData.World.HumanReplyLevel);
		PlayerPrefsX.SetFloatArray(SaveIndex+"World_HumanObstacle",GameData.World.HumanObstacle);
		PlayerPrefsX.SetFloatArray(SaveIndex+"World_HumanDealCostFactor",GameData.World.HumanDealCostFactor);
		PlayerPrefsX.SetStringArray(SaveIndex+"World_HumanDealTime",GameData.World.HumanDealTime);
		PlayerPrefsX.SetFloatArray(SaveIndex+"World_CompanyBuyProgress",GameData.World.CompanyBuyProgress.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_CompanyBonus",GameData.World.CompanyBonus.ToArray());
		// Refreshes the string mirror from CompanyPrice just before storing, so the saved prices
		// are the current ones.
		GameData.World.CompanyPrice_S=ChangeLongListToStringList(GameData.World.CompanyPrice);
		PlayerPrefsX.SetStringArray(SaveIndex+"World_CompanyPrice",GameData.World.CompanyPrice_S.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_CompanyRobotId",GameData.World.CompanyRobotId.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_CompanyRobotState",GameData.World.CompanyRobotState.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"World_StartGetCompanyBlackTechTime",GameData.World.StartGetCompanyBlackTechTime.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"World_StartIntoCompanyLeaderTime",GameData.World.StartIntoCompanyLeaderTime.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_CompanyInterviewRobotId",GameData.World.CompanyInterviewRobotId.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"World_CompanyName",GameData.World.CompanyName.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_GetCompanyBlackAward",GameData.World.GetCompanyBlackAward.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_CompanyRobotGetSharesCount",GameData.World.CompanyRobotGetSharesCount.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_CompanyReduceTime",GameData.World.CompanyReduceTime.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_WorkIncome",GameData.World.WorkIncome.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"News_Info",GameData.News.Info.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"News_State",GameData.News.State.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"News_EffectType",GameData.News.EffectType.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"News_Effect",GameData.News.Effect.ToArray());
		PlayerPrefsX.SetStringArray(SaveIndex+"News_CreateTime",GameData.News.CreateTime.ToArray());
		PlayerPrefsX.SetFloatArray(SaveIndex+"News_EffectiveTime",GameData.News.EffectiveTime.ToArray());
		PlayerPrefs.SetString(SaveIndex+"Energy",GameData.Player.Energy.ToString());
		PlayerPrefs.SetString(SaveIndex+"TempEnergy",GameData.Player.TempEnergy.ToString());
		PlayerPrefs.SetString(SaveIndex+"AllEnergy",GameData.Player.AllEnergy.ToString());
		PlayerPrefs.SetString(SaveIndex+"AllKillArmy",GameData.Player.AllKillArmy.ToString());
		PlayerPrefs.SetInt(SaveIndex+"PlayerRace",GameData.Player.PlayerRace);
		PlayerPrefsX.SetIntArray(SaveIndex+"RaceRelationship",GameData.Player.RaceRelationship);
		PlayerPrefsX.SetIntArray(SaveIndex+"BattleRecord",GameData.Player.BattleRecord);
		PlayerPrefs.SetInt(SaveIndex+"PartnerRace",GameData.Player.PartnerRace);
		PlayerPrefs.SetInt(SaveIndex+"PartnerLeftTime",GameData.Player.PartnerLeftTime);
		PlayerPrefs.SetInt(SaveIndex+"CurEvnetId",GameData.Player.CurEventId);
		PlayerPrefsX.SetIntArray(SaveIndex+"FutureTechUnlock",GameData.Player.FutureTechUnlock.ToArray());
		PlayerPrefs.SetInt(SaveIndex+"ResearchFutureTechId",GameData.Player.ResearchFutureTechId);
		PlayerPrefs.SetString(SaveIndex+"ResearchFutureTech_Time",GameData.Player.ResearchFutureTech_Time);
		PlayerPrefsX.SetIntArray(SaveIndex+"SoldierCount",GameData.Player.SoldierCount);
		PlayerPrefsX.SetIntArray(SaveIndex+"SoldierLevel",GameData.Player.SoldierLevel);
		PlayerPrefsX.SetIntArray(SaveIndex+"HeroCount",GameData.Player.HeroCount);
		PlayerPrefsX.SetIntArray(SaveIndex+"HeroLevel",GameData.Player.HeroLevel);
		PlayerPrefsX.SetIntArray(SaveIndex+"World_OtherRaceID",GameData.World.OtherRaceID.ToArray());
		PlayerPrefsX.SetIntArray(SaveIndex+"World_RaceFighting",GameData.World.RaceFighting);
		PlayerPrefsX.SetIntArray(SaveIndex+"World_RaceArmy",GameData.World.RaceArmy);
		PlayerPrefs.SetInt(SaveIndex+"World_Game2StartYear",GameData.World.Game2StartYear);
	}

	/// <summary>
	/// Pads a loaded collection up to the size the current GameConfig asks for, so a save made with
	/// fewer labs, goals, techs or companies still lines up with the tables. Entries are only
	/// appended, never removed, and existing values stay. An unknown name does nothing. Example: a
	/// Goal list of 20 loaded against 23 goal ids gets three 0 entries.
	/// </summary>
	public static void VerifyData(string data){//有的Key会动态增加的，需要手动补充
		// The lab arrays grow as a set, with one entry of each per missing lab: Unlock 0, NpcId -1
		// (empty) and Ashcan 0.
		if(data=="Lab"){
			for(int i=0;i<GameConfig.Lab.NameId.Length;i++){
				if(GameData.Lab.Unlock.Length<i+1){
					List<int> unlockList=new List<int>(GameData.Lab.Unlock);
					unlockList.Add(0);
					GameData.Lab.Unlock=unlockList.ToArray();
					List<int> npcIdList=new List<int>(GameData.Lab.NpcId);
					npcIdList.Add(-1);
					GameData.Lab.NpcId=npcIdList.ToArray();
					List<int> ashcanList=new List<int>(GameData.Lab.Ashcan);
					ashcanList.Add(0);
					GameData.Lab.Ashcan=ashcanList.ToArray();
				}
			}
		}else if(data=="EarnUnlock"){
			for(int i=0;i<GameConfig.Earn.InfoId.Length;i++){
				if(GameData.Player.EarnUnlock.Count<i+1){
					GameData.Player.EarnUnlock.Add(0);
				}
			}
		}else 
		if(data=="StudyUnlock"){
			for(int i=0;i<GameConfig.Study.InfoId.Length;i++){
				if(GameData.Player.StudyUnlock.Count<i+1){
					GameData.Player.StudyUnlock.Add(0);
				}
			}
		}else 
		if(data=="TechUnlock"){
			for(int i=0;i<GameConfig.Technology.NameId.Length;i++){
				if(GameData.Player.TechUnlock.Count<i+1){
					GameData.Player.TechUnlock.Add(0);
				}
			}
		}else 
		if(data=="Goal"){
			for(int i=0;i<GameConfig.Goal.InfoId.Length;i++){
				if(GameData.Player.Goal.Count<i+1){
					GameData.Player.Goal.Add(0);
				}
			}
		}else 
		if(data=="LabBuildId"){
			// Missing lab build entries start at -1. LabBuild_Time below is sized by the device
			// table, not the lab table.
			for(int i=0;i<GameConfig.Lab.NameId.Length;i++){
				if(GameData.Player.LabBuildId.Count<i+1){
					GameData.Player.LabBuildId.Add(-1);//-1-需要修复初始值
				}
			}
		}else 
		if(data=="LabBuild_Time"){
			for(int i=0;i<GameConfig.LabDevice.InfoId.Length;i++){
				if(GameData.Player.LabBuild_Time.Count<i+1){
					GameData.Player.LabBuild_Time.Add(string.Empty);
				}
			}
		}else 
		if(data=="World_Company"){
			for(int i=0;i<GameConfig.Company.NameId.Length;i++){
				if(GameData.World.CompanyBuyProgress.Count<i+1){
					GameData.World.CompanyPrice.Add(GameConfig.Company.InitPrice[i]);
					GameData.World.CompanyPrice_S.Add(GameConfig.Company.InitPrice[i].ToString());
					GameData.World.CompanyBuyProgress.Add(0);
					GameData.World.CompanyBonus.Add(0);
					GameData.World.CompanyRobotId.Add(-1);
					GameData.World.CompanyRobotState.Add(-1);
					GameData.World.StartGetCompanyBlackTechTime.Add(string.Empty);
					GameData.World.StartIntoCompanyLeaderTime.Add(string.Empty);
					GameData.World.CompanyInterviewRobotId.Add(-1);
					GameData.World.CompanyName.Add(string.Empty);
					GameData.World.GetCompanyBlackAward.Add(0);
					GameData.World.CompanyRobotGetSharesCount.Add(0);
					GameData.World.CompanyReduceTime.Add(0);
				}
			}
		}else 
		if(data=="FutureTechUnlock"){
			for(int i=0;i<GameConfig.FutureTechnology.NameId.Length;i++){
				if(GameData.Player.FutureTechUnlock.Count<i+1){
					GameData.Player.FutureTechUnlock.Add(0);
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds every field from PlayerPrefs in the layout Save writes, replacing each list and
	/// array with a new object; this is why InitOther must run afterwards. Lists whose config can
	/// grow go through VerifyData right after reading. The long fields go through long.Parse, which
	/// throws if a stored value is not a number, so Load only runs once the DearPlayer flag shows
	/// that Save has written a game.
	/// </summary>
	public static void Load(){
		GameData.Npcs=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npcs"));
		GameData.Player.Name=PlayerPrefs.GetString(SaveIndex+"Name");
		GameData.Player.Money=long.Parse(PlayerPrefs.GetString(SaveIndex+"Money"));
		GameData.Player.AllMoney=long.Parse(PlayerPrefs.GetString(SaveIndex+"AllMoney"));
		GameData.Player.MonthMoney=long.Parse(PlayerPrefs.GetString(SaveIndex+"MonthMoney"));
		GameData.Player.LastYearMoney=long.Parse(PlayerPrefs.GetString(SaveIndex+"LastYearMoney"));
		GameData.Player.YearMoney=long.Parse(PlayerPrefs.GetString(SaveIndex+"YearMoney"));
		GameData.Player.Gem=PlayerPrefs.GetInt(SaveIndex+"Gem");
		GameData.Player.AllGem=PlayerPrefs.GetInt(SaveIndex+"AllGem");
		GameData.Player.IsProduceNpc=PlayerPrefs.GetInt(SaveIndex+"IsProduceNpc");
		GameData.Player.ProduceNpc_Time=PlayerPrefs.GetString(SaveIndex+"ProduceNpc_Time");
		GameData.Player.ResearchTechId=PlayerPrefs.GetInt(SaveIndex+"ResearchTechId");
		GameData.Player.Research_Time=PlayerPrefs.GetString(SaveIndex+"Research_Time");
		GameData.Player.EarnUnlock=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"EarnUnlock"));
		VerifyData("EarnUnlock");
		GameData.Player.StudyUnlock=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"StudyUnlock"));
		VerifyData("StudyUnlock");
		GameData.Player.TechUnlock=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"TechUnlock"));
		VerifyData("TechUnlock");
		GameData.Player.AwardLeftTime=PlayerPrefs.GetInt(SaveIndex+"AwardLeftTime");
		GameData.Player.ShareAwardLeft=PlayerPrefs.GetInt(SaveIndex+"ShareAwardLeft");
		GameData.Player.Goal=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Goal"));
		VerifyData("Goal");
		GameData.Player.LabBuildId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"LabBuildId"));
		VerifyData("LabBuildId");
		GameData.Player.LabBuild_Time=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"LabBuild_Time"));
		VerifyData("LabBuild_Time");
		GameData.Player.IsViewAD_ReduceProduceTime=PlayerPrefs.GetInt(SaveIndex+"IsViewAD_ReduceProduceTime");
		GameData.Player.IsViewAD_ReduceResearchTime=PlayerPrefs.GetInt(SaveIndex+"IsViewAD_ReduceResearchTime");
		GameData.Player.RobotPower=PlayerPrefsX.GetFloatArray(SaveIndex+"RobotPower");
		GameData.Player.IsFirstRobotGotoWork=PlayerPrefs.GetInt(SaveIndex+"IsFirstRobotGotoWork");
		GameData.Player.NotPayTaxCount=PlayerPrefs.GetInt(SaveIndex+"NotPayTaxCount");
		GameData.Player.TaxFactor=PlayerPrefs.GetFloat(SaveIndex+"TaxFactor");
		GameData.Player.AutoStudyNpc=PlayerPrefs.GetInt(SaveIndex+"AutoStudyNpc");
		GameData.Player.Chou_Time=PlayerPrefs.GetString(SaveIndex+"Chou_Time");
		GameData.Player.MaxConsciousness=PlayerPrefs.GetFloat(SaveIndex+"MaxConsciousness");
		GameData.Player.MaxConsciousnessNpcNum=PlayerPrefs.GetInt(SaveIndex+"MaxConsciousnessNpcNum");
		GameData.Player.UnlockTechNum=PlayerPrefs.GetInt(SaveIndex+"UnlockTechNum");
		GameData.Player.BlackAwardLeftTime=PlayerPrefs.GetInt(SaveIndex+"BlackAwardLeftTime");
		GameData.Player.GuideTipIndex=PlayerPrefs.GetInt(SaveIndex+"GuideTipIndex");
		GameData.Player.BuyCompanyNum=PlayerPrefs.GetInt(SaveIndex+"BuyCompanyNum");
		GameData.Player.PayTaxCount=PlayerPrefs.GetInt(SaveIndex+"PayTaxCount");
		GameData.Player.CurShare=PlayerPrefs.GetFloat(SaveIndex+"CurShare");
		GameData.Player.EventRecord=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"EventRecord"));
		GameData.Player.IntoLabCount=PlayerPrefs.GetInt(SaveIndex+"IntoLabCount");
		GameData.Player.AllDone=PlayerPrefs.GetInt(SaveIndex+"AllDone");
		GameData.Player.RobotNoError=PlayerPrefs.GetString(SaveIndex+"RobotNoError");
		GameData.Player.GetFocusAward=PlayerPrefs.GetInt(SaveIndex+"GetFocusAward");
		GameData.Npc.Name=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"Npc_Name"));
		GameData.Npc.PrefabId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_PrefabId"));
		GameData.Npc.InfoId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_InfoId"));
		GameData.Npc.curEnergy=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_curEnergy"));
		GameData.Npc.maxEnergy=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_maxEnergy"));
		GameData.Npc.curStudy=new List<float>(PlayerPrefsX.GetFloatArray(SaveIndex+"Npc_curStudy"));
		GameData.Npc.maxStudy=new List<float>(PlayerPrefsX.GetFloatArray(SaveIndex+"Npc_maxStudy"));
		GameData.Npc.Ability=new List<float>(PlayerPrefsX.GetFloatArray(SaveIndex+"Npc_Ability"));
		GameData.Npc.Consciousness=new List<float>(PlayerPrefsX.GetFloatArray(SaveIndex+"Npc_Consciousness"));
		GameData.Npc.Lab=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Lab"));
		GameData.Npc.State=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_State"));
		GameData.Npc.ErrorState=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_ErrorState"));
		GameData.Npc.Lab0Studied=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Lab0Studied"));
		GameData.Npc.Lab1Studied=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Lab1Studied"));
		GameData.Npc.Lab2Studied=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Lab2Studied"));
		GameData.Npc.WorkId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_WorkId"));
		GameData.Npc.WorkPlaceId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_WorkPlaceId"));
		GameData.Npc.WorkState=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_WorkState"));
		GameData.Npc.WorkIncome=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_WorkIncome"));
		GameData.Npc.StartWork_Time=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"Npc_StartWork_Time"));
		GameData.Npc.Talent0Level=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent0Level"));
		GameData.Npc.Talent1Level=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent1Level"));
		GameData.Npc.Talent2Level=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent2Level"));
		GameData.Npc.Talent3Level=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent3Level"));
		GameData.Npc.Talent4Level=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent4Level"));
		GameData.Npc.Talent0Exp=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent0Exp"));
		GameData.Npc.Talent1Exp=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent1Exp"));
		GameData.Npc.Talent2Exp=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent2Exp"));
		GameData.Npc.Talent3Exp=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent3Exp"));
		GameData.Npc.Talent4Exp=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_Talent4Exp"));
		GameData.Npc.UpgradeWork_Time=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"Npc_UpgradeWork_Time"));
		GameData.Npc.UpgradeWorkId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_UpgradeWorkId"));
		GameData.Npc.CompanyId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_CompanyId"));
		GameData.Npc.CompanyPostId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_CompanyPostId"));
		GameData.Npc.CompanySalary=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_CompanySalary"));
		GameData.Npc.ErrorCoolDown=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_ErrorCoolDown"));
		GameData.Lab.Unlock=PlayerPrefsX.GetIntArray(SaveIndex+"Lab_Unlock");
		GameData.Lab.NpcId=PlayerPrefsX.GetIntArray(SaveIndex+"Lab_NpcId");
		GameData.Lab.Ashcan=PlayerPrefsX.GetIntArray(SaveIndex+"Lab_Ashcan");
		VerifyData("Lab");
		GameData.World.Time=PlayerPrefsX.GetIntArray(SaveIndex+"WorldTime");
		GameData.World.HumanReplyExp=PlayerPrefsX.GetFloatArray(SaveIndex+"World_HumanReplyExp");
		GameData.World.HumanReplyLevel=PlayerPrefsX.GetIntArray(SaveIndex+"World_HumanReplyLevel");
		GameData.World.HumanObstacle=PlayerPrefsX.GetFloatArray(SaveIndex+"World_HumanObstacle");
		GameData.World.HumanDealCostFactor=PlayerPrefsX.GetFloatArray(SaveIndex+"World_HumanDealCostFactor");
		GameData.World.HumanDealTime=PlayerPrefsX.GetStringArray(SaveIndex+"World_HumanDealTime");
		GameData.World.CompanyBuyProgress=new List<float>(PlayerPrefsX.GetFloatArray(SaveIndex+"World_CompanyBuyProgress"));
		GameData.World.CompanyBonus=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_CompanyBonus"));
		// Prices are stored as text, so the string list is read first and then parsed into
		// CompanyPrice.
		GameData.World.CompanyPrice_S=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"World_CompanyPrice"));
		GameData.World.CompanyPrice=ChangeStringListToLongList(GameData.World.CompanyPrice_S);
		GameData.World.CompanyRobotId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_CompanyRobotId"));
		GameData.World.CompanyRobotState=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_CompanyRobotState"));
		GameData.World.StartGetCompanyBlackTechTime=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"World_StartGetCompanyBlackTechTime"));
		GameData.World.StartIntoCompanyLeaderTime=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"World_StartIntoCompanyLeaderTime"));
		GameData.World.CompanyInterviewRobotId=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_CompanyInterviewRobotId"));
		GameData.World.CompanyName=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"World_CompanyName"));
		GameData.World.GetCompanyBlackAward=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_GetCompanyBlackAward"));
		GameData.World.CompanyRobotGetSharesCount=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_CompanyRobotGetSharesCount"));
		GameData.World.CompanyReduceTime=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_CompanyReduceTime"));
		VerifyData("World_Company");
		GameData.World.WorkIncome=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_WorkIncome"));
		GameData.News.Info=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"News_Info"));
		GameData.News.State=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"News_State"));
		GameData.News.EffectType=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"News_EffectType"));
		GameData.News.Effect=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"News_Effect"));
		GameData.News.CreateTime=new List<string>(PlayerPrefsX.GetStringArray(SaveIndex+"News_CreateTime"));
		GameData.News.EffectiveTime=new List<float>(PlayerPrefsX.GetFloatArray(SaveIndex+"News_EffectiveTime"));
		GameData.Player.Energy=long.Parse(PlayerPrefs.GetString(SaveIndex+"Energy"));
		GameData.Player.TempEnergy=long.Parse(PlayerPrefs.GetString(SaveIndex+"TempEnergy"));
		GameData.Player.AllEnergy=long.Parse(PlayerPrefs.GetString(SaveIndex+"AllEnergy"));
		GameData.Player.AllKillArmy=long.Parse(PlayerPrefs.GetString(SaveIndex+"AllKillArmy"));
		GameData.Player.PlayerRace=PlayerPrefs.GetInt(SaveIndex+"PlayerRace");
		GameData.Player.RaceRelationship=PlayerPrefsX.GetIntArray(SaveIndex+"RaceRelationship");
		GameData.Player.BattleRecord=PlayerPrefsX.GetIntArray(SaveIndex+"BattleRecord");
		GameData.Player.PartnerRace=PlayerPrefs.GetInt(SaveIndex+"PartnerRace");
		GameData.Player.PartnerLeftTime=PlayerPrefs.GetInt(SaveIndex+"PartnerLeftTime");
		GameData.Player.CurEventId=PlayerPrefs.GetInt(SaveIndex+"CurEvnetId");
		GameData.Player.FutureTechUnlock=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"FutureTechUnlock"));
		VerifyData("FutureTechUnlock");
		GameData.Player.ResearchFutureTechId=PlayerPrefs.GetInt(SaveIndex+"ResearchFutureTechId");
		GameData.Player.ResearchFutureTech_Time=PlayerPrefs.GetString(SaveIndex+"ResearchFutureTech_Time");
		GameData.Player.SoldierCount=PlayerPrefsX.GetIntArray(SaveIndex+"SoldierCount");
		GameData.Player.SoldierLevel=PlayerPrefsX.GetIntArray(SaveIndex+"SoldierLevel");
		GameData.Player.HeroCount=PlayerPrefsX.GetIntArray(SaveIndex+"HeroCount");
		GameData.Player.HeroLevel=PlayerPrefsX.GetIntArray(SaveIndex+"HeroLevel");
		// This key has no SaveIndex prefix, matching SetLeaveGameTime.
		GameData.Player.LeaveGame_Time=PlayerPrefs.GetString("LeaveGame_Time");
		GameData.World.OtherRaceID=new List<int>(PlayerPrefsX.GetIntArray(SaveIndex+"World_OtherRaceID"));
		GameData.World.RaceFighting=PlayerPrefsX.GetIntArray(SaveIndex+"World_RaceFighting");
		GameData.World.RaceArmy=PlayerPrefsX.GetIntArray(SaveIndex+"World_RaceArmy");
		GameData.World.Game2StartYear=PlayerPrefs.GetInt(SaveIndex+"World_Game2StartYear");
	}

	/// <summary>
	/// Starts a new game. Player values come from the GameDefine start constants, and the unlock
	/// and goal lists are copied from GameConfig. All robot and news lists are emptied, lab and
	/// world data are set from config, and the Game2 part is set last through InitData2. Every list
	/// is a new object, so InitOther must run afterwards.
	/// </summary>
	public static void InitData(){
		GameData.Player.Name="Dea";
		GameData.Player.Money=GameDefine.startMoney;
		GameData.Player.AllMoney=0;
		GameData.Player.MonthMoney=0;
		GameData.Player.LastYearMoney=0;
		GameData.Player.YearMoney=0;
		GameData.Player.Gem=GameDefine.startGem;
		GameData.Player.AllGem=0;
		GameData.Player.IsProduceNpc=0;
		GameData.Player.ProduceNpc_Time=string.Empty;
		GameData.Player.ResearchTechId=-1;
		GameData.Player.Research_Time=string.Empty;
		GameData.Player.EarnUnlock=new List<int>(GameConfig.Earn.InitUnlock);
		GameData.Player.StudyUnlock=new List<int>(GameConfig.Study.InitUnlock);
		GameData.Player.TechUnlock=new List<int>(GameConfig.Technology.InitUnlock);
		GameData.Player.AwardLeftTime=GameDefine.awardTime;
		GameData.Player.ShareAwardLeft=GameDefine.shareAwardTimes;
		GameData.Player.Goal=new List<int>(GameConfig.Goal.InitGoal);
		GameData.Player.LabBuildId=new List<int>(GameConfig.Lab.InitStudy);
		GameData.Player.LabBuild_Time=new List<string>(GameConfig.LabDevice.InitTime);
		GameData.Player.IsViewAD_ReduceProduceTime=-1;
		GameData.Player.IsViewAD_ReduceResearchTime=-1;
		GameData.Player.RobotPower=new float[5];
		GameData.Player.IsFirstRobotGotoWork=0;
		GameData.Player.NotPayTaxCount=0;
		GameData.Player.TaxFactor=0;
		GameData.Player.AutoStudyNpc=1;
		GameData.Player.Chou_Time=string.Empty;
		GameData.Player.MaxConsciousness=0;//历史最高良知
		GameData.Player.MaxConsciousnessNpcNum=0;
		GameData.Player.UnlockTechNum=0;
		GameData.Player.BlackAwardLeftTime=GameDefine.BlackAwardTime;
		GameData.Player.GuideTipIndex=0;
		GameData.Player.BuyCompanyNum=0;
		GameData.Player.PayTaxCount=0;
		GameData.Player.CurShare=100;
		GameData.Player.EventRecord=new List<string>();
		GameData.Player.IntoLabCount=0;
		GameData.Player.AllDone=0;
		GameData.Player.RobotNoError=string.Empty;
		GameData.Player.GetFocusAward=0;
		Npcs=new List<int>();
		GameData.Npc.Name=new List<string>();
		GameData.Npc.PrefabId=new List<int>();
		GameData.Npc.InfoId =new List<int>();
		GameData.Npc.curEnergy=new List<int>();
		GameData.Npc.maxEnergy=new List<int>();
		GameData.Npc.curStudy=new List<float>();
		GameData.Npc.maxStudy=new List<float>();
		GameData.Npc.Ability=new List<float>();
		GameData.Npc.Consciousness=new List<float>();
		GameData.Npc.Lab=new List<int>();
		GameData.Npc.State=new List<int>();
		GameData.Npc.ErrorState=new List<int>();
		GameData.Npc.Lab0Studied=new List<int>();
		GameData.Npc.Lab1Studied=new List<int>();
		GameData.Npc.Lab2Studied=new List<int>();
		GameData.Npc.WorkId=new List<int>();
		GameData.Npc.WorkPlaceId=new List<int>();
		GameData.Npc.WorkState=new List<int>();
		GameData.Npc.WorkIncome=new List<int>();
		GameData.Npc.StartWork_Time=new List<string>();
		GameData.Npc.Talent0Level=new List<int>();
		GameData.Npc.Talent1Level=new List<int>();
		GameData.Npc.Talent2Level=new List<int>();
		GameData.Npc.Talent3Level=new List<int>();
		GameData.Npc.Talent4Level=new List<int>();
		GameData.Npc.Talent0Exp=new List<int>();
		GameData.Npc.Talent1Exp=new List<int>();
		GameData.Npc.Talent2Exp=new List<int>();
		GameData.Npc.Talent3Exp=new List<int>();
		GameData.Npc.Talent4Exp=new List<int>();
		GameData.Npc.UpgradeWork_Time=new List<string>();
		GameData.Npc.UpgradeWorkId=new List<int>();
		GameData.Npc.CompanyId=new List<int>();
		GameData.Npc.CompanyPostId=new List<int>();
		GameData.Npc.CompanySalary=new List<int>();
		GameData.Npc.ErrorCoolDown=new List<int>();
		// Copies, so play never writes into the GameConfig arrays and a later new game starts clean.
		// The race arrays in InitData2 are copied the same way.
		GameData.Lab.Unlock=(int[])GameConfig.Lab.UnLock.Clone();
		GameData.Lab.NpcId=(int[])GameConfig.Lab.NpcId.Clone();//国王带领智能体刚建立世界时在实验室，所以默认NpcId
		GameData.Lab.Ashcan=(int[])GameConfig.Lab.Ashcan.Clone();

		GameData.World.Time=new int[]{2030,1,1,1,1};//World.Time在CreatOtherRace赋值为2
		GameData.World.HumanReplyExp=new float[5];
		GameData.World.HumanReplyLevel=new int[5];
		GameData.World.HumanObstacle=new float[5];
		GameData.World.HumanDealCostFactor=new float[]{1,1,1,1,1};
		GameData.World.HumanDealTime=new string[]{string.Empty,string.Empty,string.Empty,string.Empty,string.Empty};
		// Several company lists are seeded from the same InitBuy, InitRobot or InitTime arrays.
		// Each new List is its own copy, so changing one does not touch the others.
		GameData.World.CompanyBuyProgress=ChangeIntArrayToFloatList(GameConfig.Company.InitBuy);
		GameData.World.CompanyBonus=new List<int>(GameConfig.Company.InitBuy);
		GameData.World.CompanyPrice=new List<long>(GameConfig.Company.InitPrice);
		// Left empty; Save fills it from CompanyPrice before writing.
		GameData.World.CompanyPrice_S=new List<string>();//dark公司执行一次赋值一次最初值
		GameData.World.CompanyRobotId=new List<int>(GameConfig.Company.InitRobot);
		GameData.World.CompanyRobotState=new List<int>(GameConfig.Company.InitRobot);
		GameData.World.StartGetCompanyBlackTechTime=new List<string>(GameConfig.Company.InitTime);
		GameData.World.StartIntoCompanyLeaderTime=new List<string>(GameConfig.Company.InitTime);
		GameData.World.CompanyInterviewRobotId=new List<int>(GameConfig.Company.InitRobot);//在GetNpcInfo赋值，GetNpcInfo由Interview按钮事件调动
		GameData.World.CompanyName=new List<string>(GameConfig.Company.InitName);
		GameData.World.GetCompanyBlackAward=new List<int>(GameConfig.Company.InitBuy);
		GameData.World.CompanyRobotGetSharesCount=new List<int>(GameConfig.Company.InitBuy);
		GameData.World.CompanyReduceTime=new List<int>(GameConfig.Company.InitBuy);
		GameData.World.WorkIncome=new List<int>(GameConfig.Work.InitIncome);

		GameData.News.Info=new List<string>();
		GameData.News.State=new List<int>();
		GameData.News.EffectType=new List<int>();
		GameData.News.Effect=new List<int>();
		GameData.News.CreateTime=new List<string>();
		GameData.News.EffectiveTime=new List<float>();

		InitData2();//Game2部分
	}

	/// <summary>
	/// Rebuilds the nested views from the current lists: LabStudiedMark from the three lab lists,
	/// and Talent and TalentExp from the five level and five exp lists, each holding references,
	/// not copies. On a first run it then creates GameDefine.startRobotNum robots from random
	/// prefabs, sets up sharing, sends news 0 and records event 0. The views are built first, so
	/// any code in those calls that goes through them sees the current lists.
	/// </summary>
	public static void InitOther(bool first){
		 GameData.Npc.LabStudiedMark=new List<List<int>>();
		 GameData.Npc.LabStudiedMark.Add(GameData.Npc.Lab0Studied);
		 GameData.Npc.LabStudiedMark.Add(GameData.Npc.Lab1Studied);
		 GameData.Npc.LabStudiedMark.Add(GameData.Npc.Lab2Studied);
		 GameData.Npc.Talent=new List<List<int>>();
		 GameData.Npc.Talent.Add(GameData.Npc.Talent0Level);
		 GameData.Npc.Talent.Add(GameData.Npc.Talent1Level);
		 GameData.Npc.Talent.Add(GameData.Npc.Talent2Level);
		 GameData.Npc.Talent.Add(GameData.Npc.Talent3Level);
		 GameData.Npc.Talent.Add(GameData.Npc.Talent4Level);
		 GameData.Npc.TalentExp=new List<List<int>>();
		 GameData.Npc.TalentExp.Add(GameData.Npc.Talent0Exp);
		 GameData.Npc.TalentExp.Add(GameData.Npc.Talent1Exp);
		 GameData.Npc.TalentExp.Add(GameData.Npc.Talent2Exp);
		 GameData.Npc.TalentExp.Add(GameData.Npc.Talent3Exp);
		 GameData.Npc.TalentExp.Add(GameData.Npc.Talent4Exp);
		 if(first){
			 for(int i=0;i<GameDefine.startRobotNum;i++){
				 int prefabId=GameLogic.GetNpcRandomPrefab(0);
				 GameLogic.CreateNpc(prefabId);
			 }
			 GameLogic.ShareInit();
			 GameNews.SendNewsById(0);
			 GameLogic.RecordEvent(0,0);
		 }
	}

	/// <summary>
	/// Resets the Game2 part. Energy starts at GameDefine.startMoney, there is no partner race
	/// (-1), future-tech research is empty, troop counts and levels are zeroed, and race data is
	/// copied from GameConfig.Race. Game2StartYear 2030 is the base for the scale lookups.
	/// </summary>
	public static void InitData2(){
		GameData.Player.Energy=GameDefine.startMoney;
		GameData.Player.TempEnergy=0;
		GameData.Player.AllEnergy=0;
		GameData.Player.AllKillArmy=0;
		GameData.Player.PlayerRace=0;
		GameData.Player.RaceRelationship=(int[])GameConfig.Race.InitRelationship.Clone();
		GameData.Player.BattleRecord=new int[4];
		GameData.Player.PartnerRace=-1;
		GameData.Player.PartnerLeftTime=2030;
		GameData.Player.CurEventId=0;
		GameData.Player.FutureTechUnlock=new List<int>(GameConfig.FutureTechnology.InitUnlock);
		GameData.Player.ResearchFutureTechId=-1;
		GameData.Player.ResearchFutureTech_Time=string.Empty;
		GameData.Player.SoldierCount=new int[3];
		GameData.Player.SoldierLevel=new int[3];
		GameData.Player.HeroCount=new int[3];
		GameData.Player.HeroLevel=new int[3];
		GameData.Player.LeaveGame_Time=string.Empty;
		GameData.World.OtherRaceID=new List<int>();
		GameData.World.RaceFighting=(int[])GameConfig.Race.InitRaceFighting.Clone();
		GameData.World.RaceArmy=(int[])GameConfig.Race.InitRaceArmy.Clone();
		GameData.World.Game2StartYear=2030;
	}

    /// <summary>
    /// Unity entry point. A "DearPlayer" flag of "yes" means a save exists: load it, reset the
    /// Game2 part when AllDone is below 3, rebuild the views and run Repair. Otherwise start a new
    /// game, build the views with first-run setup, set the flag and save at once, so the next
    /// launch takes the load path.
    /// </summary>
    private void Start(){
		SaveIndex="0";
		if(PlayerPrefs.GetString("DearPlayer") == "yes"){//加载数据
			Load();
			// With AllDone below 3, the Game2 values just loaded are replaced by the InitData2
			// defaults.
			if(GameData.Player.AllDone<3){
				InitData2();
			}
			InitOther(false);
			// With no stored cool-down data the list is made empty, so Repair appends one 0 per
			// robot id.
			if(PlayerPrefsX.GetIntArray(SaveIndex+"Npc_ErrorCoolDown").Length==0){
				GameData.Npc.ErrorCoolDown=new List<int>();
			}
			Repair();
		}else{//第一次进游戏
			InitData();
			InitOther(true);
			PlayerPrefs.SetString("DearPlayer", "yes");//标记游戏第一次启动开始
			Save();//保存数据
		}
    }

	/// <summary>
	/// Unity calls this with true when the app goes to the background. Both the leave time and the
	/// full state are then written to PlayerPrefs.
	/// </summary>
	private void OnApplicationPause(bool paused){//切出界面保存数据
		if(paused){
			GameData.SetLeaveGameTime();
			Save();
		}
	}

	/// <summary>
	/// Brings a loaded save in line with the current code. For robot ids past the end of the talent
	/// lists, it appends generated talent levels and exp plus default company, upgrade, cool-down
	/// and lab entries. Add only lines up when those ids come in ascending order without gaps.
	/// Open-market robots with a work place outside 0 to maxWorkPlace-1 get a random valid one and
	/// are sent to work. A one-time pass then updates lab build entries, and two goal entries are
	/// set to 1 on every load.
	/// </summary>
	private void Repair(){
		for(int i=0;i<Npcs.Count;i++){
			int npcId=Npcs[i];
			if(GameData.Npc.Talent4Level.Count<Npcs.Count){//somebug,this not run on game4 anymore
				if(npcId>=GameData.Npc.Talent4Level.Count){
					// Each row is one talent, read as [level, exp].
					int[][] npcTalentLevelData=GameLogic.GetNpcTalentLevel();
					GameData.Npc.Talent0Level.Add(npcTalentLevelData[0][0]);
					GameData.Npc.Talent1Level.Add(npcTalentLevelData[1][0]);
					GameData.Npc.Talent2Level.Add(npcTalentLevelData[2][0]);
					GameData.Npc.Talent3Level.Add(npcTalentLevelData[3][0]);
					GameData.Npc.Talent4Level.Add(npcTalentLevelData[4][0]);

					GameData.Npc.Talent0Exp.Add(npcTalentLevelData[0][1]);
					GameData.Npc.Talent1Exp.Add(npcTalentLevelData[1][1]);
					GameData.Npc.Talent2Exp.Add(npcTalentLevelData[2][1]);
					GameData.Npc.Talent3Exp.Add(npcTalentLevelData[3][1]);
					GameData.Npc.Talent4Exp.Add(npcTalentLevelData[4][1]);

					int npcInfoId=GameLogic.GetNpcInfo(npcId);
					GameData.Npc.InfoId.Add(npcInfoId);
					GameData.Npc.UpgradeWork_Time.Add(string.Empty);
					GameData.Npc.UpgradeWorkId.Add(-1);
					GameData.Npc.CompanyId.Add(-1);
					GameData.Npc.CompanyPostId.Add(-1);
					GameData.Npc.CompanySalary.Add(0);
					GameData.Npc.ErrorCoolDown.Add(0);
					GameData.Npc.Lab.Add(-1);
				}
			}
			if(GameData.Npc.State[npcId]==2){//open market
				if(GameData.Npc.WorkPlaceId[npcId]<0||GameData.Npc.WorkPlaceId[npcId]>=GameDefine.maxWorkPlace){
					// The int overload of Random.Range excludes the upper bound, so the result is
					// a valid place index from 0 to maxWorkPlace-1.
					GameData.Npc.WorkPlaceId[npcId]=UnityEngine.Random.Range(0,GameDefine.maxWorkPlace);
					GameLogic.NpcGotoWork(npcId);//原来是保存员工工作地数据，现在改为随机找工作地
				}
			}
			if(GameData.Npc.ErrorCoolDown.Count<Npcs.Count){
				if(npcId>=GameData.Npc.ErrorCoolDown.Count){
					GameData.Npc.ErrorCoolDown.Add(0);
				}
			}
		}
		// The guard flag has no SaveIndex prefix, so this pass runs once for all save slots. Each
		// listed lab build entry is set to "finish" when the tech at the matching fixed index is
		// unlocked.
		if(PlayerPrefs.GetString("repair_techchange")!="done"){
			if(GameData.Player.TechUnlock[28]==1){
				GameData.Player.LabBuild_Time[11]="finish";
			}
			if(GameData.Player.TechUnlock[29]==1){
				GameData.Player.LabBuild_Time[12]="finish";
			}
			if(GameData.Player.TechUnlock[41]==1){
				GameData.Player.LabBuild_Time[13]="finish";
			}
			PlayerPrefs.SetString("repair_techchange","done");
		}
		
		// These are the indices GetAllGoalProgress skips, so forcing them to 1 does not move the
		// progress ratio.
		GameData.Player.Goal[GameDefine.NeedRepair_GoalIndex01]=1;
		GameData.Player.Goal[GameDefine.NeedRepair_GoalIndex02]=1;
	}

    #endregion

}
