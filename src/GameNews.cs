/*
 * Creates and resolves news events that are stored as parallel lists in GameData.News. Send
 * appends one value to each list, so a single index names the same event in all of them. SendNews
 * builds the special types 2 to 5 from player data and uses the type as the effect type.
 * SendNewsById builds configured events from GameConfig.News. DealWithNews applies the player's
 * accept or refuse choice for an index and then sets its State to 1, unless the gem check for type
 * 5 returns first. DealWithNewsOnExpired charges the tax fine when a type 2 event lapses.
 */
using System;
using UnityEngine;

public class GameNews : MonoBehaviour {

    public GameNews() { }
    
    //用于特定随机事件，避免与用相同ID的普通事件冲突
    static public void SendNews(int newsType) {
        string info = string.Empty;
        int state = 0;
        int effect = 0;
        float time = 0;
        if (newsType == 2) {
            // The tax rate is TaxFactor minus the effect of tech 36. The full effect applies if
            // the tech is unlocked, a HalfBlackTechFactor share if only the half effect is
            // available. The rate has a floor of 0.01. Example: 0.2 minus 0.05 gives 0.15, and a
            // MonthMoney of 100000 gives a tax of 15000.
            float tempTax = GameData.Player.TaxFactor;  
            int exchangeTechId = 36;
            float techEffect = 0;
            if(GameData.Player.TechUnlock[exchangeTechId] == 1){
                techEffect = GameConfig.Technology.Effect[exchangeTechId];
            }else if(GameLogic.CanGetHalfBlackTechEffect(GameConfig.Technology.CompanyId[exchangeTechId])){
                techEffect = GameConfig.Technology.Effect[exchangeTechId] * GameDefine.HalfBlackTechFactor;
            }
            tempTax -= techEffect;
            if(tempTax <= 0) tempTax = 0.01f;
            int taxNum = (int)(tempTax * GameData.Player.MonthMoney);
            // For MonthMoney above three times 2,100,000,000 the tax is set to 2,100,000,000,
            // which keeps it within int range; a tax of zero or less creates no event.
            if(GameData.Player.MonthMoney > (long)2100000000*3){
                taxNum = 2100000000;
            }
            if(taxNum <= 0){
                return;
            }
            info = string.Format(LanguageBase.GetString(479),taxNum);
            // State 0 marks these events as waiting for a choice; SendNewsById stores its events
            // with state 1.
            state = 0;
            effect = taxNum;
            time = GameDefine.TaxEventEffectiveTime;

            GameLogic.SystemTip_News(info + LanguageBase.GetString(480));
        }
        else if (newsType == 3) {
            info = LanguageBase.GetString(481);
            state = 0;
            effect = GameDefine.VisitEventAwardGem;
            time = GameDefine.VisitEventEffectiveTime;

            GameLogic.SystemTip_News(info);
        }
        else if (newsType == 4) {
            // The offered share is the player's remaining share as a whole number, and the money
            // preview uses the same formula that DealWithNews type 4 pays out.
            effect = (int)GameLogic.GetPlayerLeftShare();
            long money = (long)(GameLogic.GetPlayerLeftShare()/100f*GameDefine.BuyShareEventFactor*GameData.Player.LastYearMoney);
            info = string.Format(LanguageBase.GetString(482), effect, money);
            state = 0;
            time = GameDefine.BuyShareEventEffectiveTime;

            GameLogic.SystemTip_News(info);
        }
        else if (newsType == 5) {
            info = string.Format(LanguageBase.GetString(559), GameDefine.SellItemEventEffectTime, GameDefine.SellItemEventCost);
            state = 0;
            time = GameDefine.SellItemEventEffectiveTime;

            GameLogic.SystemTip_News(LanguageBase.GetString(562));
        }
        Send(info, state, newsType, effect, time);
    }

    static public void SendNewsById(int newsId){
        string info = LanguageBase.GetString(GameConfig.News.InfoId[newsId]);
        int state = 1;
        int effectType = GameConfig.News.EffectType[newsId];
        int effect = GameConfig.News.Effect[newsId];
        float time = GameConfig.News.EffectiveTime[newsId];
        // Effect type 1 applies at once: the effect is read as a percent, so 15 sets TaxFactor to
        // 0.15.
        if(effectType == 1){
            info = string.Format(info,effect.ToString());
            GameData.Player.TaxFactor = (float)effect/100;
        }
        Send(info,state,effectType,effect,time);

        GameLogic.SystemTip(info);
    }

    static public void Send(string info, int state, int effectType, int effect, float effectiveTime) {
        // All six lists must receive exactly one entry per call, or the indexes would stop
        // matching across them.
        GameData.News.Info.Add(info);
        GameData.News.State.Add(state);
        GameData.News.EffectType.Add(effectType);
        GameData.News.Effect.Add(effect);
        // The timestamp uses the same format that type 5 writes to RobotNoError.
        GameData.News.CreateTime.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        GameData.News.EffectiveTime.Add(effectiveTime);
    }

    //处理新闻事件
    /*
    新闻类型
    0 一般的新闻，没有特殊的效果，这类型的事件指示提供信息
    1 税收调整
    2 征收税金
    3 拜访其他国家
    4 赠送股份
    5 国际交易
    */
    static public void DealWithNews(int newsId, bool sel) {
        if (sel) {
            // Paying the tax adds to PayTaxCount; reaching PayTaxAwardCondition grants
            // PayTaxAwardGem and restarts the count.
            if (GameData.News.EffectType[newsId] == 2) {
                int money = -GameData.News.Effect[newsId];
                GameData.SetMoney(money);
                GameData.Player.PayTaxCount++;
                if(GameData.Player.PayTaxCount >= GameDefine.PayTaxAwardCondition){
                    GameData.SetGem(GameDefine.PayTaxAwardGem);
                    GameLogic.SystemTip(string.Format(LanguageBase.GetString(483),GameDefine.PayTaxAwardCondition,GameDefine.PayTaxAwardGem));
                    GameData.Player.PayTaxCount = 0;
                }
            }
            else if (GameData.News.EffectType[newsId] == 3) {
                // The roll r falls in [0, VisitEvent_ResultProb[0]). Below index 1 it gives money,
                // from index 1 up to index 2 it gives gems equal to the effect, and above that
                // money is lost. Example with {100, 50, 80}: 30 gives money, 60 gives gems, 90
                // loses money.
                float r = UnityEngine.Random.Range(0, GameDefine.VisitEvent_ResultProb[0]);
                string info = string.Empty;
                if (r >= 0 && r < GameDefine.VisitEvent_ResultProb[1]) {//1
                    int money = (int)(GameData.News.Effect[newsId] * GameData.GetMoneyScale() *GameDefine.StartGemExchangeMoney * GameDefine.VisitEventAwardmoneyFactor);
                    GameData.SetMoney( money );
                    info = string.Format(LanguageBase.GetString(484),money);
                } else if (r >= GameDefine.VisitEvent_ResultProb[1] && r < GameDefine.VisitEvent_ResultProb[2]) {//2
                    GameData.SetGem(GameData.News.Effect[newsId]);
                    info = string.Format(LanguageBase.GetString(485),GameData.News.Effect[newsId]);
                } else {//3
                    int money = (int)(GameData.News.Effect[newsId] * GameData.GetMoneyScale() * GameDefine.StartGemExchangeMoney);
                    GameData.SetMoney(-money);
                    info = string.Format(LanguageBase.GetString(486),money);
                }
                GameLogic.SystemTip(info);
            }
            else if (GameData.News.EffectType[newsId] == 4) {
                // Accepting gives up the offered share from CurShare in exchange for the computed
                // money.
                float effect = GameData.News.Effect[newsId];
                long money = (long)(effect / 100f*GameDefine.BuyShareEventFactor*GameData.Player.LastYearMoney);
                GameData.Player.CurShare -= effect;
                GameData.SetMoney_L(money);
                string info = string.Format(LanguageBase.GetString(487),(int)effect,money);
                GameLogic.SystemTip(info);
            }
            else if (GameData.News.EffectType[newsId] == 5) {
                // Without enough gems the method returns before State is set, so the event stays
                // open.
                if (GameData.Player.Gem < GameDefine.SellItemEventCost) {
                    GameLogic.SystemMsg(LanguageBase.GetString(295));
                    return ;
                }
                GameData.SetGem(-GameDefine.SellItemEventCost);

                //给NPC和机器人添加状态
                GameData.Player.RobotNoError = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                foreach(int id in GameData.Npcs){
                    if(id <= -1) continue;
                    GameData.Npc.ErrorState[id] = 0;
                    if(GameData.Npc.WorkId[id] > -1){
                        GameLogic.NpcGotoWork(id);
                    }
                }
                foreach(Transform npc in GameLogic.Npc){
                    npc.GetComponent<RoleAni>().STATE_ERROR = 0;
                    npc.GetComponent<RoleAni>().GotoIdle();
                }
                GameLogic.SystemTip(string.Format(LanguageBase.GetString(563),GameDefine.SellItemEventEffectTime));
            }
        }else{  //拒绝
            if (GameData.News.EffectType[newsId] == 2) {
                // Each refusal that escapes a fine adds perNotPayTaxAddProb to the roll, so fines
                // grow more likely. Money below DutyFreeMoney never draws a fine.
                float r = UnityEngine.Random.Range(0f, GameDefine.NotPayTaxProb[0]);
                r += GameData.Player.NotPayTaxCount * GameDefine.perNotPayTaxAddProb;
                if(GameData.Player.Money < GameDefine.DutyFreeMoney ){
                    GameData.Player.NotPayTaxCount ++;
                    GameLogic.SystemMsg(LanguageBase.GetString(488));
		        }else if (r > GameDefine.NotPayTaxProb[1]) {
                    // The fine is the tax plus NotPayTaxFineFactor of it. Example: a tax of 1000
                    // with factor 0.5 takes 1500.
                    int money = -GameData.News.Effect[newsId] - (int)(GameData.News.Effect[newsId] * GameDefine.NotPayTaxFineFactor);
                    GameData.SetMoney(money);
                    GameLogic.SystemTip(string.Format(LanguageBase.GetString(489),GameDefine.NotPayTaxFineFactor*100));
                    GameData.Player.NotPayTaxCount = 0;
                }else{  //逃过一罚
                    GameData.Player.NotPayTaxCount ++;
                    GameLogic.SystemMsg(LanguageBase.GetString(488));
                }
                GameData.Player.PayTaxCount = 0;  //付过一次丢失一次记录
            }else if (GameData.News.EffectType[newsId] == 3) {
                GameLogic.SystemMsg(LanguageBase.GetString(490));   
            }else if (GameData.News.EffectType[newsId] == 4) {
                GameLogic.SystemMsg(LanguageBase.GetString(491));   
            }else if (GameData.News.EffectType[newsId] == 5) {
                GameLogic.SystemMsg(LanguageBase.GetString(564));   
            }
        }
        // Marks the event as handled, whatever choice was made.
        GameData.News.State[newsId] = 1;
    }

    //过期事件处理
    static public void DealWithNewsOnExpired(int newsId) {
        // Only tax events have an expiry effect: a note is added to the stored text, and the tax
        // plus a TaxFineFactor share is taken.
        if (GameData.News.EffectType[newsId] == 2) {
            GameData.News.Info[newsId] = GameData.News.Info[newsId]+string.Format(LanguageBase.GetString(492),GameDefine.TaxFineFactor*100);
            int money = -GameData.News.Effect[newsId] - (int)(GameData.News.Effect[newsId] * GameDefine.TaxFineFactor);  //loss + fine
            GameData.SetMoney( money );
            GameLogic.SystemTip( string.Format(LanguageBase.GetString(493),GameDefine.TaxFineFactor*100) );
        }
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
