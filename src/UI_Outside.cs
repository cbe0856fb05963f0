/*
 * Runs the company board panel. It picks one work type to show, lists the robots working in that
 * type with their state and income, puts their portraits on a map tinted for that type, and
 * handles income collection, paid repair and the public-reply event. Most methods read the shared
 * listIndex, which is the work type on show. npcs is rebuilt by LoadData. npcnum, needrepairnum
 * and cangetawardnum are recounted by ShowNewUI and read by UpdateInfoTip. Start must cache the
 * child transforms before anything else runs. While the panel is active, Update refreshes it on a
 * fixed tick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Outside : MonoBehaviour {

	public Transform thisUI;
	
	public Transform Game;
	public Transform UICamera;

	private List<int> npcs;

	/// <summary>
	/// Index into the GameConfig.Work arrays and the per-type GameData.World arrays. It is -1 only
	/// while LoadData is choosing a type.
	/// </summary>
	private int listIndex=-1;
	
	private Transform botlist;
	private Transform list;
	private Transform world;

	private Transform humanUI;
	private Transform humanInfo;

	/// <summary>
	/// Seconds gathered since the last periodic refresh in Update.
	/// </summary>
	private float timekeeping=0f;

	private int npcnum;
	private int needrepairnum;
	private int cangetawardnum;
	
	//--------------------------------------------------------------------------------------
	public void OpenWindow ()
	{
		// The board stays closed with a message until the player has sent out a first robot.
		if (GameData.Player.IsFirstRobotGotoWork!=1) {
			GameLogic.SystemMsg(LanguageBase.GetString(405));//要初次派遣机器人之后才能使用公司看板
			return;
		}
		// The panel is activated only after the scene transition has run for the same delay that
		// is passed to Invoke.
		Game.GetComponent<GameLogic>().ChangeSceneEffect(GameDefine.ChangeSceneTime2);
		Invoke("OpenWindow_",GameDefine.ChangeSceneTime2);
	}
	private void OpenWindow_()
	{
		thisUI.gameObject.SetActive(true);
		LoadData();
		// The water-wave and blur effects on the UI camera are turned off while the board is open.
		UICamera.gameObject.GetComponent<WaterWaveScript>().enabled = false;
		UICamera.gameObject.GetComponent<BlurScript>().enabled = false;
	}

	public void CloseWindow ()
	{
		// Guide tip 13 is dismissed before the close transition starts.
		GuideTip.CloseGuideTip(13);
		Game.GetComponent<GameLogic>().ChangeSceneEffect(GameDefine.ChangeSceneTime2);
		Invoke("CloseWindow_",GameDefine.ChangeSceneTime2);
	}
	private void CloseWindow_()
	{
		thisUI.gameObject.SetActive(false);
		// Clears the robot rows and map portraits once the panel is hidden.
		DealWithData();
	}
	//--------------------------------------------------------------------------------------

	public void LoadData()
	{
		// Picks the starting type by priority. The type of the first NPC in State 2 is the
		// default. A later NPC with an error state of 2 overrides it, but only until a reward is
		// found. The last NPC with a reward wins. If there is no reward, the first type with a
		// public-reply level above 0 overrides all of these. Example: A works in type 1, B in type
		// 3 with error 2, and no reward: the choice is 3. It becomes 2 if HumanReplyLevel[2] is
		// above 0.
		listIndex=-1;
		// Keeps only NPCs in State 2. ShowNewUI and UpdateNeedRepairNum filter this list by type.
		npcs=new List<int>();
		bool hasaward=false;
		
		foreach(int npcId in GameData.Npcs) {
			if(GameData.Npc.State[npcId]==2)
			{
				npcs.Add(npcId);
				if(listIndex==-1)
				{
					listIndex=GameData.Npc.WorkId[npcId];
				}
				if(GameData.Npc.WorkState[npcId]==1)//有奖励吗？
				{
					listIndex=GameData.Npc.WorkId[npcId];
					hasaward=true;
				}
				if((!hasaward)&&(GameData.Npc.ErrorState[npcId]==2))//有错误状态就先显示
				{
					listIndex=GameData.Npc.WorkId[npcId];
				}
			}
		}
		if(!hasaward)//没奖励的话看看有没有新闻
		{
			for(int i=0;i<GameData.World.HumanReplyLevel.Length;i++)
			{
				if(GameData.World.HumanReplyLevel[i]>0)
				{
					listIndex=i;
					break;
				}
			}
		}
		// If no NPC or event decided the type, the first type is used.
		if(listIndex==-1)
		{
			listIndex=0;
		}

		ShowNewUI();
	}
	public void DealWithData()
	{
		HideOldUI();
	}
	/// <summary>
	/// Steps through the work types with wrap-around. Example: with 4 types, going left from 0
	/// gives 3, and going right from 3 gives 0. Old rows are cleared before listIndex changes.
	/// </summary>
	public void ChangeSelectType(bool left)
	{
		HideOldUI();
		if(left)
		{
			if(listIndex<=0)
			{
				listIndex=GameConfig.Work.TypeNameId.Length-1;
			}
			else
			{
				listIndex--;
			}
		}
		else
		{
			if(listIndex>=GameConfig.Work.TypeNameId.Length-1)
			{
				listIndex=0;
			}
			else
			{
				listIndex++;
			}
		}
		ShowNewUI();
	}
	
	
	private void HideOldUI()
	{
		// Rows with ID -99 are kept. Every other row is destroyed.
		foreach(Transform child in list) {
			int id=child.GetComponent<OptionData>().ID;
			if(id!=-99)
			{
				Destroy(child.gameObject);
			}
		}
		HideAllWorkPlace();
	}

	private void ShowNewUI()
	{
		// Stores the shown type on the info panel.
		thisUI.Find("window/info").GetComponent<OptionData>().ID=listIndex;
		thisUI.Find("window/selecttype/img_back/name").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Work.TypeNameId[listIndex]);

		// Config colours are 0–255 per channel and are scaled to Unity's 0–1 range.
		world.GetComponent<Image>().color=new Color(GameConfig.Work.Color_R[listIndex]/255.0f,GameConfig.Work.Color_G[listIndex]/255.0f,GameConfig.Work.Color_B[listIndex]/255.0f);
		
		// The three counters are reset here and recounted only for NPCs of the shown type.
		npcnum=0;
		needrepairnum=0;
		cangetawardnum=0;
		foreach(int npcId in npcs) {
			if(GameData.Npc.WorkId[npcId]==listIndex)
			{
				// Each row is a copy of the "child" template under the grid. It carries the NPC id
				// in OptionData.ID for UpdateNpcInfo to read.
				Transform child = Instantiate(list.Find("child"));
				child.SetParent(list, false);
				child.GetComponent<OptionData>().ID=npcId;
				Texture2D texture = (Texture2D)Resources.Load(GameConfig.Npc.iconPath[GameData.Npc.PrefabId[npcId]]);
				Sprite sprite = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
				child.Find("icon").GetComponent<Image>().sprite=sprite;
				child.gameObject.SetActive(true);

				UpdateWorkPlace(npcId);
				
				npcnum++;
				if(GameData.Npc.ErrorState[npcId]>0)
				{
					needrepairnum++;
				}
				if(GameData.Npc.WorkState[npcId]==1)
				{
					cangetawardnum++;
				}
			}
		}

		// Fills in the new rows, the event info and the summary tip from the fresh counts.
		UpdateUI();
	}
	
	private void UpdateWorkPlace(int npcId)
	{
		int workId=GameData.Npc.WorkId[npcId];
		int placeId=GameData.Npc.WorkPlaceId[npcId];
		
		// Work place N maps to the map child named "portrait (N)". For example, place 3 gives
		// "portrait (3)".
		Transform place=world.Find("portrait "+string.Format("({0})",placeId));
		
		Texture2D texture = (Texture2D)Resources.Load(GameConfig.Npc.iconPath[GameData.Npc.PrefabId[npcId]]);
		Sprite sprite = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
		place.GetComponent<Image>().sprite=sprite;
		place.gameObject.SetActive(true);
	}
	
	private void HideAllWorkPlace()
	{
		foreach(Transform child in world) {
			child.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reads the ID from the given object's OptionData and hands it to GameLogic.ObtainWorkIncome.
	/// It then recounts repairs so that the refreshed tip is current.
	/// </summary>
	public void ObtainIncome(GameObject info)
	{
		int npcId=info.GetComponent<OptionData>().ID;
		
		GameLogic.ObtainWorkIncome(npcId);//领取奖励
		
		UpdateNeedRepairNum();
		
		UpdateUI();
	}

	//--------------------------------------------------------------------------------------
	
	public void OpenBotList()
	{
		// Opening the robot list dismisses guide tip 12. The refresh that follows fills the rows,
		// since UpdateUI updates rows only while the list is active.
		GuideTip.CloseGuideTip(12);
		botlist.gameObject.SetActive(true);
		UpdateUI();
	}
	public void CloseBotList()
	{
		botlist.gameObject.SetActive(false);
	}

	public void UpdateUI()
	{
		UpdateHumanInfo();
		if(botlist.gameObject.activeSelf)
		{
			foreach(Transform child in list) {
				UpdateNpcInfo(child);
			}
		}
		UpdateInfoTip();
	}

	private void UpdateNpcInfo(Transform child)
	{
		int npcId=child.GetComponent<OptionData>().ID;
		// Negative IDs, such as the -99 rows, are skipped.
		if(npcId>=0)
		{
			// A robot that has left State 2 has its row removed right away, and the robot count
			// shown is lowered.
			if(GameData.Npc.State[npcId]!=2)
			{
				Destroy(child.gameObject);
				npcnum--;
				thisUI.Find("window/info/num").GetComponent<Text>().text=npcnum.ToString();
				return;
			}
			
			child.Find("name").GetComponent<Text>().text=GameData.Npc.Name[npcId];
			
			// A robot needing repair shows only the repair state. The finished-work and working
			// parts are both hidden.
			if(GameData.Npc.ErrorState[npcId]>0)
			{
				child.Find("state").GetComponent<Text>().text=LanguageBase.GetString(406);//需修理
				child.Find("finishwork").gameObject.SetActive(false);
				child.Find("work").gameObject.SetActive(false);
			}
			else
			{
				child.Find("state").GetComponent<Text>().text=GetWorkStateName(GameData.Npc.WorkState[npcId]);
				if(GameData.Npc.WorkState[npcId]==1)//工作完毕 
				{
					child.Find("finishwork").gameObject.SetActive(true);
					child.Find("work").gameObject.SetActive(false);
					child.Find("finishwork/money/num").GetComponent<Text>().text=GameData.Npc.WorkIncome[npcId].ToString();
				}
				else
				{
					child.Find("finishwork").gameObject.SetActive(false);
					child.Find("work").gameObject.SetActive(true);
					//--技能
					Texture2D texture = (Texture2D)Resources.Load(GameConfig.Work.iconPath[listIndex]);
					Sprite sprite = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
					child.Find("work/talent").GetComponent<Image>().sprite=sprite;
					
					child.Find("work/talent/lv").GetComponent<Text>().text=GameData.GetTalentLv(GameData.Npc.Talent[listIndex][npcId]);
					//--进度
					child.Find("work/Slider").GetComponent<Slider>().value=GameLogic.GetRealTimeLong(GameData.Npc.StartWork_Time[npcId])/GameLogic.GetNpcWorkNeedTime();
				}
			}
		}
	}
	
	private void UpdateInfoTip()
	{
		thisUI.Find("window/info/num").GetComponent<Text>().text=npcnum.ToString();
		thisUI.Find("window/info/income/num").GetComponent<Text>().text=GameData.World.WorkIncome[listIndex].ToString();
		
		string txt=string.Empty;
		bool showrepair=false;
		// The repair button and its gem cost appear only when some robot of this type needs
		// repair. GetRepairAllCost also recounts needrepairnum.
		if(needrepairnum>0)
		{
			txt=string.Format(LanguageBase.GetString(407),needrepairnum);//需要修理
			showrepair=true;
			thisUI.Find("window/info/btn_repair/num").GetComponent<Text>().text=GetRepairAllCost().ToString();
		}
		else
		{
			txt=string.Empty;
		}
		thisUI.Find("window/info/btn_repair").gameObject.SetActive(showrepair);
		thisUI.Find("window/info/tip").GetComponent<Text>().text=txt;
		
		
		bool showgeticon=false;
		bool showbtnlist=false;
		// The collect-income button appears only when this type has stored income. The list button
		// appears only when at least one robot is shown.
		if(GameData.World.WorkIncome[listIndex]>0)
		{
			showgeticon=true;
		}
		if(npcnum>0)
		{
			showbtnlist=true;
		}

		thisUI.Find("window/info/income/btn_getincome").gameObject.SetActive(showgeticon);
		thisUI.Find("window/info/btn_list").gameObject.SetActive(showbtnlist);
	}
	
	/// <summary>
	/// Recounts needrepairnum from npcs for the shown type only. Unlike ShowNewUI, it does not
	/// touch the other counters.
	/// </summary>
	public void UpdateNeedRepairNum()
	{
		needrepairnum=0;
		foreach(int npcId in npcs) {
			if(GameData.Npc.WorkId[npcId]==listIndex)
			{
				if(GameData.Npc.ErrorState[npcId]>0)
				{
					needrepairnum++;
				}
			}
		}
	}
	
	private string GetWorkStateName(int workState)
	{
		string txt=string.Empty;
		// A work state of -1 shows no text. Other states index the state-name table.
		if(workState==-1)
		{
			txt=string.Empty;
		}
		else
		{
			txt=LanguageBase.GetString(GameConfig.Work.StateNameId[workState]);
		}
		return txt;
	}

	//--------------------------------------------------------------------------------------
	private void UpdateHumanInfo()
	{
		string txt=string.Empty;
		bool showslide=false;
		float barvalue=0;
		
		int HumanReplyLevel=GameData.World.HumanReplyLevel[listIndex];
		// Level 0 means no active event. The deal button is hidden, the income text stays empty,
		// and the slider is hidden.
		if(HumanReplyLevel>0)
		{
			humanInfo.Find("btn_deal").gameObject.SetActive(true);
			// The reply effect is shown as a percentage, so it is multiplied by 100.
			txt=string.Format(LanguageBase.GetString(408), GameConfig.Human.HumanReplyEffect[GameData.World.HumanReplyLevel[listIndex]]*100);
			showslide=true;

			// At the top level of HumanReplyLine the bar is hidden, though its value is still
			// computed.
			if(HumanReplyLevel==GameConfig.Human.HumanReplyLine.Length-1)
			{
				showslide=false;
			}
			barvalue=Mathf.Min(1, (GameData.World.HumanReplyExp[listIndex]-GameConfig.Human.HumanReplyLine[HumanReplyLevel-1])/(float)(GameConfig.Human.HumanReplyLine[HumanReplyLevel]-GameConfig.Human.HumanReplyLine[HumanReplyLevel-1]));
			if(barvalue<0)
			{
				barvalue=0;
			}
			humanInfo.Find("Slider").GetComponent<Slider>().value=barvalue;
			humanInfo.Find("Slider/progress").GetComponent<Text>().text=(barvalue*100).ToString("f1")+"%";
		}
		else 
		{
			humanInfo.Find("btn_deal").gameObject.SetActive(false);
		}
		
		// The short info text uses level 0 as well, so ShortInfoId needs an entry for it.
		humanInfo.Find("txt_tip").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Human.ShortInfoId[HumanReplyLevel]);
		humanInfo.Find("incometip").GetComponent<Text>().text=txt;
		humanInfo.Find("Slider").gameObject.SetActive(showslide);
	}

	public void OpenHumanUI()
	{
		humanUI.gameObject.SetActive(true);
		UpdateHumanUI();
	}
	private void UpdateHumanUI()
	{
		int HumanReplyLevel=GameData.World.HumanReplyLevel[listIndex];
		
		humanUI.Find("content/info").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Human.LongInfoId[HumanReplyLevel]);

		if(HumanReplyLevel>0)
		{
			humanUI.Find("btn").gameObject.SetActive(true);

			humanUI.Find("btn/btn_deal0/Text").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Human.Deal0Id[HumanReplyLevel]);
			humanUI.Find("btn/btn_deal1/Text").GetComponent<Text>().text=LanguageBase.GetString(GameConfig.Human.Deal1Id[HumanReplyLevel]);
			
			//花费要乘上一个系数
			float factor=GameData.World.HumanDealCostFactor[listIndex];
			// A factor above 1 shows the raised cost as a percentage, together with a countdown.
			// The countdown is HumanDealAddCostTime minus the time elapsed since the last deal.
			if(factor>1)
			{
				humanUI.Find("tip_cost").gameObject.SetActive(true);
				humanUI.Find("tip_cost").GetComponent<Text>().text=string.Format(LanguageBase.GetString(409), (factor*100).ToString("f0"), GameLogic.GetCountdown(GameDefine.HumanDealAddCostTime-GameLogic.GetRealTimeLong(GameData.World.HumanDealTime[listIndex])));//处理之后事件花费会增加
			}
			else
			{
				humanUI.Find("tip_cost").gameObject.SetActive(false);
			}
			
			// Costs are truncated to int. Example: a base of 150 with factor 1.5 gives 225.
			int cost0=(int)(GameConfig.Human.Deal0Cost[HumanReplyLevel]*factor);
			int cost1=(int)(GameConfig.Human.Deal1Cost[HumanReplyLevel]*factor);
			
			humanUI.Find("btn/btn_deal0/cost").GetComponent<Text>().text=cost0.ToString();
			humanUI.Find("btn/btn_deal1/cost").GetComponent<Text>().text=cost1.ToString();
			
			GameLogic.ColorCost(cost0, -1, 0, humanUI.Find("btn/btn_deal0/cost").gameObject);
			GameLogic.ColorCost(cost1, -1, 0, humanUI.Find("btn/btn_deal1/cost").gameObject);
		}
		else
		{
			humanUI.Find("btn").gameObject.SetActive(false);
			humanUI.Find("tip_cost").gameObject.SetActive(false);
		}
	}
	public void CloseHumanUI()
	{
		humanUI.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// A dealType of 0 uses the deal-0 tables, and any other value uses the deal-1 tables. The
	/// effect is the base effect scaled by a random factor between that level's min and max.
	/// </summary>
	public void HumanDeal(int dealType)
	{
		//花费要乘上一个系数
		
		float factor=GameData.World.HumanDealCostFactor[listIndex];
		int HumanReplyLevel=GameData.World.HumanReplyLevel[listIndex];
		
		int cost=0;
		float effect=0;
		if(dealType==0)
		{
			cost=(int)(GameConfig.Human.Deal0Cost[HumanReplyLevel]*factor);
			effect=GameConfig.Human.Deal0Effect[HumanReplyLevel]*Random.Range(GameConfig.Human.Deal0EffectRandomMin[HumanReplyLevel], GameConfig.Human.Deal0EffectRandomMax[HumanReplyLevel]);
		}
		else
		{
			cost=(int)(GameConfig.Human.Deal1Cost[HumanReplyLevel]*factor);
			effect=GameConfig.Human.Deal1Effect[HumanReplyLevel]*Random.Range(GameConfig.Human.Deal1EffectRandomMin[HumanReplyLevel], GameConfig.Human.Deal1EffectRandomMax[HumanReplyLevel]);
		}
		
		// Nothing is charged or changed when money is short.
		if(GameData.Player.Money<cost)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(294));//钱不够呀！！·
			return;
		}
		GameData.SetMoney(-cost);
		
		// A successful deal lowers the type's reply exp by the effect and records the deal time.
		// The panel then closes, and the event info on the board is refreshed.
		GameData.SetHumanReplyExp(listIndex, -effect);
		GameData.SetHumanDealTime(listIndex);
		
		GameLogic.SystemMsg(LanguageBase.GetString(410));//有效控制舆论！
		
		CloseHumanUI();
		
		UpdateHumanInfo();
	}
	
	/// <summary>
	/// Recounts needrepairnum as a side effect. Example: 3 robots needing repair cost 3 ×
	/// RepairAllPerCost gems.
	/// </summary>
	private int GetRepairAllCost()
	{
		UpdateNeedRepairNum();
		return needrepairnum*GameDefine.RepairAllPerCost;
	}
	
	private void Repair(int curNpcId)
	{
		// Rolls from 0 up to, but not including, DealNpcErrorEffectProb[0]. If the roll is above
		// the entry for this error state, every talent above 0 is changed by the effect for that
		// state. Example: with a range of 100 and an entry of 30, rolls 31–99 trigger it, which is
		// 69 chances in 100.
		int randomValue=Random.Range(0, GameDefine.DealNpcErrorEffectProb[0]);
		
		int prob=GameDefine.DealNpcErrorEffectProb[GameData.Npc.ErrorState[curNpcId]];
		
		if(randomValue>prob)
		{
			//效果归零
			for(int i=0;i<GameData.Npc.Talent.Count;i++)
			{
				if(GameData.Npc.Talent[i][curNpcId]>0)
				{
					GameLogic.SetNpcTalentExp(curNpcId, i, GameDefine.DealNpcErrorEffect[GameData.Npc.ErrorState[curNpcId]-1]);
				}
			}
		}
		else
		{
			//不予理睬
		}
		
		// The error is cleared whatever the roll. A robot that still has a work id is sent back to
		// work.
		GameData.Npc.ErrorState[curNpcId]=0;
		//要判断是否已经支撑下一份工作，支撑的话开始这轮的工作
		if(GameData.Npc.WorkId[curNpcId]>-1)
		{
			GameLogic.NpcGotoWork(curNpcId);
		}
	}
	
	public void RepairAll()
	{
		// The whole gem cost is checked and paid once, before any robot is repaired.
		int cost=GetRepairAllCost();
		
		if(cost>GameData.Player.Gem)
		{
			GameLogic.SystemMsg(LanguageBase.GetString(295));//gem不足
			return;
		}
		
		GameData.SetGem(-cost);
		
		foreach(int npcId in GameData.Npcs) {
			if(GameData.Npc.WorkId[npcId]==listIndex)
			{
				if(GameData.Npc.ErrorState[npcId]>0)
				{
					Repair(npcId);
				}
			}
		}
		
		GameLogic.SystemMsg(LanguageBase.GetString(566));//一键修理完毕
		
		// Counts and the tip are refreshed, but the robot rows wait for the next UpdateUI.
		UpdateNeedRepairNum();

		UpdateInfoTip();
	}
	//--------------------------------------------------------------------------------------
	void Start () {
		botlist=thisUI.Find("window/botlist");
		list=thisUI.Find("window/botlist/list/scroll/grid");
		world=thisUI.Find("window/world/map");
		humanUI=thisUI.Find("window/humanUI");
		humanInfo=thisUI.Find("window/humanInfo");
		
		// npcs starts empty so that list methods called before LoadData find no robots instead of
		// failing.
		npcs=new List<int>();
	}
	
	void Update () {
		if(!thisUI.gameObject.activeSelf)
		{
			return;
		}
		
		timekeeping+=Time.deltaTime;
		
		// The counter resets to 0, so any time past the threshold is dropped rather than carried
		// over. The event panel is refreshed only if it is open.
		if(timekeeping>=GameDefine.perWorldTime)
		{
			timekeeping=0;
			UpdateUI();
			
			if(humanUI.gameObject.activeSelf)
			{
				UpdateHumanUI();
			}
		}
	}
}
