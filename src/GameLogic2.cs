/*
 * Runs the main scene of the second game mode. Update adds up frame time while the static TimeGo
 * flag is set, and every GameDefine.perWorldTime seconds it calls Working, which updates the award
 * countdown, checks future-tech research, adds energy to the temporary pool and redraws the UI.
 * Start fills the static Game and GameUI transforms that the static helpers read, so those helpers
 * need Start to have run first. Setup steps are staggered with Invoke delays. Player actions
 * (cooperation, battle, rounds, ads, purchases) change GameData and then redraw through
 * RefreshMainUI or RefreshInformation.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class GameLogic2 : MonoBehaviour {

	/// <summary>
	/// Game holds the UI component scripts and GameUI is the canvas root; both are set in Start and
	/// used by every static helper below.
	/// </summary>
	public static Transform Game;    //global
	public static Transform GameUI;  //global
    /// <summary>
    /// Gates the Update timer; ShowBuyMask sets it false and CloseBuyMask sets it true again, so
    /// the world does not advance while a purchase is pending.
    /// </summary>
    public static bool TimeGo = true;

	public Transform Award;
	public Transform UI_Restore;

    /// <summary>
    /// ViewAd sets this to 0, ViewAdSuccess moves 0 to 1, and GetADAward resets it to -1.
    /// </summary>
    public static int viewAD_Award = -1; //-1为没看过 0为准备展示 1为展示（可获得）

    /// <summary>
    /// Seconds since the last Working call; Update resets it to 0 instead of subtracting, so any
    /// overshoot past perWorldTime is dropped.
    /// </summary>
    private float timekeeping = 0; 

    public static bool IsVungleReady = true;

	void CheckFirstEnter(){
		// Only an AllDone value of 2 opens the start window, and moving it to 3 keeps this from
		// happening again for the same save.
		if(GameData.Player.AllDone == 2){
            NewGameStart();
			GameData.Player.AllDone = 3;
		}
	}

    void NewGameStart(){
        // The world year at this moment is stored as the start year of this mode.
        GameData.World.Game2StartYear = GameData.World.Time[0];
        Game.GetComponent<UI_NewGameStart>().OpenWindow(); 
    }

    public void NewGameStart_ChooseRace(){
        Game.GetComponent<UI_ChooseRace>().OpenWindow(); 
        Game.GetComponent<UI_NewGameStart>().CloseWindow();
    }

    public void NewGameStart_DealData(){
        // The races are set now: draw their rows and relation icons.
        InitRaceRelationship();
        RefreshMainUI();
    }

    //收取临时收益
    public void Collect(){
		// Moves the whole temporary pool into Energy and zeroes it, so each unit is collected
		// exactly once.
		GameData.SetEnergy_L(GameData.Player.TempEnergy);
		GameData.Player.TempEnergy = 0;
		RefreshMainUI();
		RefreshInformation();
	}

	//计算玩家仙灵效应
	void AutoAddEnergy(){
		// Called once per Working tick, so the pool grows by Player_perAddEnergy per world tick
		// until Collect empties it.
		GameData.SetTempEnergy(GameDefine.Player_perAddEnergy);
	}

	//计算放置收益
	void GetOfflineEnergy(){
		// An empty leave time means no exit was recorded (EnterMenu records one), so nothing is
		// credited; clearing it afterwards stops the same absence from being paid twice. Example:
		// an elapsed value of 100 with a per-tick rate of 5 adds 500 to the pool.
		if(GameData.Player.LeaveGame_Time != string.Empty){
			int timelong = (int)GameLogic.GetRealTimeLong(GameData.Player.LeaveGame_Time);
			int offlineEnergy = GameDefine.Player_perAddEnergy * timelong;
		    GameData.SetTempEnergy(offlineEnergy);
			GameData.Player.LeaveGame_Time = string.Empty;
		}
	}

	public void ApplyCooperation(int index){
		// The index is the row position, which OtherRaceID maps to a race id.
		int race = GameData.World.OtherRaceID[index];
		if(GameData.Player.Energy < GameConfig.Race.CooperationCost[race]){
			GameLogic.SystemMsg("钱不够");
			return;
		}
		GameData.SetEnergy(-GameConfig.Race.CooperationCost[race]);
		// When a partner already exists, an extra penalty is charged for the rounds still left
		// before the new race replaces it. Example: a rate of 10 with 3 rounds left costs 30 more.
		if(GameData.Player.PartnerRace != -1){
			int punishEnergy = -(GameDefine.perYearCooperationPunishment * GameData.Player.PartnerLeftTime);
			GameData.SetEnergy(punishEnergy);
			Cooperation(race);
		}else{
			Cooperation(race);
		}
	}

	public void Cooperation(int race){
		// Setting a partner overwrites any earlier one; PartnerEffect counts PartnerLeftTime down
		// once per round.
		GameData.Player.PartnerRace = race;
		GameData.Player.PartnerLeftTime = GameConfig.Race.CooperationRound[race];
		RefreshMainUI();
	}

	public void ApplyBattle(int index){
		int race = GameData.World.OtherRaceID[index];
		if(GameData.Player.BattleRecord[race] == 1){
			GameLogic.SystemMsg("已经战斗过");
			return;
		}
		Game.GetComponent<UI_Battle>().OpenWindow(race);
	}

	public void CalculateFighting(int race){
		// The race is marked as fought first, so ApplyBattle refuses a second fight against it
		// until InitRoundData clears the records.
		GameData.Player.BattleRecord[race] = 1;
		int playerRace = GameData.Player.PlayerRace;
		int playerArmySum = GameData.World.RaceArmy[playerRace];
		int enemyArmySum = GameData.World.RaceArmy[race];
		// Each side deals the larger of minBattleArmy and its own army times BattleArmyFactor.
		// Example: with factor 0.1 and minimum 50, a player army of 1000 against 400 kills 100
		// enemies and loses 50.
		int playerkillMin = Mathf.Max(GameDefine.minBattleArmy, (int)(playerArmySum * GameDefine.BattleArmyFactor));
		int enemykillMin = Mathf.Max(GameDefine.minBattleArmy, (int)(enemyArmySum * GameDefine.BattleArmyFactor));
		bool alive = true;
		// The player kills playerkillMin of the enemy's army and loses enemykillMin of its own.
		int playerkill = playerkillMin;
		GameData.SetRaceArmy(race, -playerkill);
		GameData.SetRaceArmy(playerRace, -enemykillMin);
		GameData.SetKillArmy(playerkill);
		if(GameData.World.RaceArmy[playerRace] <= 0){
			alive = false;
		}
		GameLogic.SystemTip("战斗结果");
		if(!alive){
			GameOver();
		}
	}

	//回合执行一次
	public void RoundGo(){
        // The order matters: the partnership counts down, battle records clear so each race can be
        // fought again, other races grow, and then the rows are redrawn with the new values.
        PartnerEffect();
		InitRoundData();
		NpcDevelop();
        RefreshMainUI();
	}

    //末回合执行合作
    void PartnerEffect(){
        // A partner value of -1 or below means there is no partnership; reaching zero rounds
        // clears it back to -1 so the row shows the cooperate button again.
        if(GameData.Player.PartnerRace <= -1) return;
        GameData.Player.PartnerLeftTime--;
        if(GameData.Player.PartnerLeftTime <= 0){
            GameData.Player.PartnerLeftTime = 0;
            GameData.Player.PartnerRace = -1;
        }
    }

	void InitRoundData(){
		for(int i=0;i<GameData.Player.BattleRecord.Length;i++){
			GameData.Player.BattleRecord[i] = 0;
		}
	}

	void NpcDevelop(){
		// The length of RaceRelationship serves as the race count; every race except the player's
		// grows.
		for(int i=0;i<GameData.Player.RaceRelationship.Length;i++){
			if(i != GameData.Player.PlayerRace){
				// The int casts truncate, e.g. fighting 105 scaled by 1.05 becomes 110.
				GameData.World.RaceFighting[i] = (int)(GameData.World.RaceFighting[i] * GameData.GetDevelopScale1());
				GameData.World.RaceArmy[i] = (int)(GameData.World.RaceArmy[i] * GameData.GetDevelopScale2());
			}
		}
	}

	public void GameWin(){
    }

    public void GameOver(){
	}

    //-------------------------------------------
	void CheckAward(){
		Award.Find("time").gameObject.SetActive(true);

			// A negative countdown restarts at awardTime2; a positive one drops by one per Working
			// tick; zero stays put until GetADAward resets it.
			if(GameData.Player.AwardLeftTime < 0){
				GameData.Player.AwardLeftTime = GameDefine.awardTime2;
			}else if(GameData.Player.AwardLeftTime > 0){
				GameData.Player.AwardLeftTime--;
			}

			if(GameData.Player.AwardLeftTime == 0 ){
				Award.Find("time").gameObject.SetActive(false);
				// The animator is only set while the award and its parent are both active.
				if( Award.parent.gameObject.activeSelf && Award.gameObject.activeSelf ){
					Award.GetComponent<Animator>().SetBool("canget",true);
				}
			}else{
				if( Award.parent.gameObject.activeSelf && Award.gameObject.activeSelf ){
					Award.GetComponent<Animator>().SetBool("canget",false);
				}
			}
			
			Award.Find("time").GetComponent<Text>().text = GameLogic.GetCountdown(GameData.Player.AwardLeftTime);
	}

	public void ViewAd(int viewType){
		bool canView = false;
		// Only type 0 is handled, and only once the countdown has reached zero.
		if(viewType == 0){  //免费宝石
			if(GameData.Player.AwardLeftTime == 0){
				viewAD_Award = 0;
				canView = true;
			}else{
				string info = string.Format(LanguageBase.GetString(373),GameData.Player.AwardLeftTime);
				GameLogic.SystemMsg(info);
			}
		}
		if(canView){
			Game.GetComponent<Ads>().ShowRewardAd();
		}
	}

	public static void ViewAdSuccess(){
		// A single finished ad goes to the first open case, in this order: production reduction,
		// research reduction, then the pending gem award.
		if(GameData.Player.IsViewAD_ReduceProduceTime == 0){
			GameData.Player.IsViewAD_ReduceProduceTime = 1;
			Game.GetComponent<UI_Npc>().CloseReduce();
			GameLogic.SystemMsg(LanguageBase.GetString(554));
		}else if(GameData.Player.IsViewAD_ReduceResearchTime == 0){
			GameData.Player.IsViewAD_ReduceResearchTime = 1;
			Game.GetComponent<UI_Technology>().CloseReduce();
			GameLogic.SystemMsg(LanguageBase.GetString(554));
		}else if(viewAD_Award == 0){
			viewAD_Award = 1;
			RefreshADAwardUI();
		}
	}

	public void GetADAward(){
		// The award adds to both the current gem count and the all-time gem total, then the state
		// and countdown go back to their starting values.
		GameData.SetGem(GameDefine.awardGem2);
        GameData.SetAllGem(GameDefine.awardGem2);
		GameLogic.SystemMsg_Big(LanguageBase.GetString(375));
		RefreshInformation();
		viewAD_Award = -1;
		GameData.Player.AwardLeftTime = GameDefine.awardTime2;
	}

	public static void RefreshADAwardUI(){
        // The award panel is only refreshed while it is open.
        if(Game.GetComponent<UI_Award2>().thisUI.gameObject.activeSelf){
		    Game.GetComponent<UI_Award2>().CloseChoice();
		    Game.GetComponent<UI_Award2>().RefreshUI();
        }
	}

	public static void RemoveAD() {
		// The flag is kept in PlayerPrefs under "removedAD", which IsADRemoved reads back.
		PlayerPrefs.SetString("removedAD", "buy");
		Game.GetComponent<UI_Award2>().RefreshUI();
	}

	public static bool IsADRemoved() {
		if(PlayerPrefs.GetString("removedAD") == "buy") {
			return true;
		} else {
			return false;
		}
	}

	public static bool IsGoodBought(int iapid) {
		// A purchase counts as bought when PlayerPrefs holds "buy" under that item's IAPID string.
		if( PlayerPrefs.GetString(GameConfig.Pay.IAPID[iapid]) == "buy") {
			return true;
		} else {
			return false;
		}
	}

	public void BuySuccess(int payId) {
		// The mask is closed first so that world time resumes on every path, including the early
		// return.
		CloseBuyMask();
		if(IsGoodBought(payId)) {
			GameLogic.SystemMsg(LanguageBase.GetString(446));
			return;
		}
		// Pay id 0 removes ads; any other id grants IAPParam gems.
		if(payId == 0) {
			GameLogic2.RemoveAD();
		} else {
			GameData.SetGem(GameConfig.Pay.IAPParam[payId]);
		}
		// Only items with a DiscountId above -1 get the bought flag, so the others can be bought
		// again.
		if(GameConfig.Pay.DiscountId[payId] > -1) {
			PlayerPrefs.SetString(GameConfig.Pay.IAPID[payId],"buy");
		}
		GameData.Save();
		Game.GetComponent<UI_Pay2>().UpdateUI();
		GameLogic.SystemMsg(LanguageBase.GetString(545));
	}

	public void BuyFaild() {
		CloseBuyMask();
		GameLogic.SystemMsg(LanguageBase.GetString(546));
	}

	public void ShowBuyMask(int buytype) {
        // The mask closes by itself after 8 s, or 9 s for buy type 1, if no purchase callback
        // arrives first.
        float maxtime = 8f;
		string tip = LanguageBase.GetString(552);
		if(buytype == 1) {
			maxtime = 9f;
			tip = LanguageBase.GetString(548);
		}
		UI_Restore.Find("window/tip").GetComponent<Text>().text = tip;
		UI_Restore.gameObject.SetActive(true);
		WorldTimePause();
		Invoke("CloseBuyMask",maxtime);
	}

	public void CloseBuyMask() {
		// Cancelling the pending timeout means a callback that closes the mask early is not
		// followed by a second close.
		CancelInvoke("CloseBuyMask");
		WorldTimeContinue();
		UI_Restore.gameObject.SetActive(false);
	}

	void Working(){
		CheckAward();
		CheckFutureResearch();
		AutoAddEnergy();
		RefreshInformation();
		RefreshMainUI();
	}

	//检查未来科技研究进度
	void CheckFutureResearch(){
		// A techId of -1 means no future research is running.
		int techId = GameData.Player.ResearchFutureTechId;
		if(techId == -1){
			return;
		}
		if(GameData.IsTimeReady(GameData.Player.ResearchFutureTech_Time, GameConfig.Technology2.NeedTime[techId])){
			// Finishing research unlocks the tech and clears both the id and the start time, so
			// the next check returns early.
			GameData.Player.FutureTechUnlock[techId] = 1;
			GameData.Player.ResearchFutureTechId = -1;
			GameData.Player.ResearchFutureTech_Time = string.Empty;
			GameLogic.SystemTip(string.Format(LanguageBase.GetString(324), LanguageBase.GetString(GameConfig.Technology2.NameId[techId])));
		}
	}

	void InitUI(){
		InitRaceRelationship();
		RefreshMainUI();
		RefreshInformation();

	}

	public void ShowUICover(float time){
		// The cover is turned off again after the given delay through Invoke.
		GameUI.Find("ui_cover").gameObject.SetActive(true);
		Invoke("HideUICover",time);
	}
	public void HideUICover(){
		GameUI.Find("ui_cover").gameObject.SetActive(false);
	}

	void InitRaceRelationship(){
		// No rows to draw until a race is chosen (NewGameStart_DealData draws them then).
		if(GameData.World.OtherRaceID.Count == 0) return;
		// Each row clones its hidden "child" template once per relationship level and names the
		// clones child1 to childN; RaceRelationshipChange finds icons by these names.
		foreach (Transform grid in GameUI.Find("mainUI/scroll/grid")){
			int index_ = grid.GetComponent<OptionData>().ID;
			int race = GameData.World.OtherRaceID[index_];
			int len = GameData.Player.RaceRelationship[race];
			for(int i=0;i<len;i++){
				Transform rePrefab = GameObject.Instantiate(grid.Find("relation/grid/child"));
				rePrefab.SetParent(grid.Find("relation/grid"),false);
                rePrefab.gameObject.SetActive(true);
                rePrefab.name = "child"+(i+1).ToString();
			}
		}

	}

	/// <summary>
	/// temprelation holds each race's previous relationship value, indexed by race id. Each call
	/// adds or removes at most one icon per row, even if the value changed by more than one.
	/// </summary>
	public void RaceRelationshipChange(int[] temprelation){
		foreach (Transform grid in GameUI.Find("mainUI/scroll/grid")){
			int index_ = grid.GetComponent<OptionData>().ID;
			int race = GameData.World.OtherRaceID[index_];
            if(GameData.Player.RaceRelationship[race] > temprelation[race]){//增加
			    Transform rePrefab = GameObject.Instantiate(grid.Find("relation/grid/child"));
			    rePrefab.SetParent(grid.Find("relation/grid"),false);
                rePrefab.gameObject.SetActive(true);
                // The new icon is named after the new value, so going from 2 to 3 adds "child3".
                rePrefab.name = "child"+GameData.Player.RaceRelationship[race];
                rePrefab.GetComponent<Animator>().SetTrigger("add");

            }else if(GameData.Player.RaceRelationship[race] < temprelation[race]){  //减少
                // The newest icon is named after the previous value, so relation 2 dropping from 3
                // removes "child3".
                Transform rePrefab = grid.Find("relation/grid/child"+temprelation[race].ToString());
                rePrefab.GetComponent<Animator>().SetTrigger("reduce");
                // Destruction waits 3 seconds so the "reduce" animation can play.
                rePrefab.GetComponent<Destroy>().DestroySelf(3f);
            }
		}
	}

	public void ShowRoundResult(){
		// The cover and the delayed ShowRoundResult_ call use the same 3-second span.
		float t = 3f;
		ShowUICover(t);
		Invoke("ShowRoundResult_",t);
    }
    void ShowRoundResult_(){
        
    }

    //----刷新数据--------------------------
    public static void RefreshMainUI(){
        // The temporary energy label is updated even before any race is chosen; the rows are only
        // drawn after that.
        GameUI.Find("mainUI/temp_energy/num").GetComponent<Text>().text = GameData.Player.TempEnergy.ToString();
        if (GameData.World.OtherRaceID.Count == 0) return;

        foreach (Transform grid in GameUI.Find("mainUI/scroll/grid")){
            int index_ = grid.GetComponent<OptionData>().ID;
            int race = GameData.World.OtherRaceID[index_];
            grid.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Race.NameId[race]);
            grid.Find("fighting/num").GetComponent<Text>().text = GameData.World.RaceFighting[race].ToString();
            // A relationship of zero or below shows the "zero" marker.
            if (GameData.Player.RaceRelationship[race] <= 0){
                grid.Find("relation/zero").gameObject.SetActive(true);
            }else{
                grid.Find("relation/zero").gameObject.SetActive(false);
            }
          
            // The partner's row shows the cooperation image in place of the button.
            if(GameData.Player.PartnerRace == race){
                grid.Find("img_coo").gameObject.SetActive(true);
                grid.Find("btn_coo").gameObject.SetActive(false);
            }else{
                grid.Find("img_coo").gameObject.SetActive(false);
                grid.Find("btn_coo").gameObject.SetActive(true);
            }
        }
    }

	//刷新资源信息
	public static void RefreshInformation(){
        GameUI.Find("information/energy/num").GetComponent<Text>().text = GameData.Player.Energy.ToString();
        GameUI.Find("information/gem/num").GetComponent<Text>().text = GameData.Player.Gem.ToString();
        // The year shown is World.Time[0].
        GameUI.Find("information/time/year").GetComponent<Text>().text = GameData.World.Time[0].ToString();
	}
    //---------------------------------

    public static void WorldTimeContinue(){
		TimeGo = true;
	}

	public static void WorldTimePause(){
		TimeGo = false;
	}
    public void WorldTimeContinue2(){
        WorldTimeContinue();
    }


    void ChangeScene_Menu(){
        SceneManager.LoadSceneAsync("menu");
    }

    public void EnterMenu(){
        // The leave time saved here is what GetOfflineEnergy turns into energy on the next load;
        // the menu scene loads after loadingTime while the loading screen is shown.
        GameData.SetLeaveGameTime();
        GameData.Save();
        GameLogic.WorldTimePause();
		Invoke("ChangeScene_Menu",GameDefine.loadingTime);
        ShowLoading();
    }

    void ShowLoading(){
        GameLogic2.GameUI.Find("loading").gameObject.SetActive(true);
    }
	void HideLoading(){
		GameLogic2.GameUI.Find("loading").gameObject.SetActive(false);
	}

    public static void PlayUIAni(int anitype,int num,bool big){
        // Amounts of zero or below play no animation.
        if (num <= 0) return;
        GameLogic2.Game.GetComponent<UI_Ani>().PlayGetMoney(anitype,num,big);
    }

	public void Test(){
        // All-zero previous values make each row with a positive relationship gain one icon.
        int[] tempRelation = new int[4];
		RaceRelationshipChange(tempRelation);
	}
	public void Test2(){
        int[] tempRelation = new int[]{9,9,9,9};
		RaceRelationshipChange(tempRelation);
	}
	public void Test3(){
        // Sets fixed relationship values for races 0 to 3.
        GameData.Player.RaceRelationship[0] = 3;

        GameData.Player.RaceRelationship[1] = 2;

        GameData.Player.RaceRelationship[2] = 3;

        GameData.Player.RaceRelationship[3] = 2;
	}
	// Use this for initialization
	void Start () {
		// Both objects are found by name or path when the scene starts.
		Game = GameObject.Find("Game").transform;
		GameUI = GameObject.Find("Canvas/UI").transform;
		
		ShowLoading();
        // The loading screen hides at 1 s; the first-entry check and UI setup run earlier, at 0.5
        // s.
        Invoke("HideLoading",1f);
		Invoke("CheckFirstEnter",0.5f);
		Invoke("InitUI",0.5f);
    }
    void Awake(){
		// Offline energy is also credited 0.5 s after load.
		Invoke("GetOfflineEnergy",0.5f);
	}

	// Update is called once per frame
	void Update () {
        // Nothing advances while TimeGo is false; the partial count is kept until time resumes.
        if (TimeGo){
            timekeeping += Time.deltaTime;
            if (timekeeping >= GameDefine.perWorldTime)
            {
                timekeeping = 0;
                Working();
            }
        }
	}


}
