/*
 * Runs the timed NPC draw. OpenWindow refuses to open while the cooldown measured from Chou_Time
 * runs. Produce spends gems, pauses world time and plays the machine animation, and six seconds
 * later ProduceFinish creates the NPC. ProduceFinish then restarts the cooldown, gives the new NPC
 * high talents and ability, resumes world time and opens its detail window. Start caches the
 * machine transform that Produce needs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Mystery : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;

    private Transform machine;

    // Start is called before the first frame update
    void Start()
    {
        machine = thisUI.Find("window/machine");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenWindow()
    {
        // An empty Chou_Time skips the cooldown check, so the window opens.
        if(GameData.Player.Chou_Time != string.Empty && GameLogic.GetRealTimeLong(GameData.Player.Chou_Time) < GameDefine.ChouTime)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(468));    //抽取时间未到
            return;
        }

        LoadData();
        thisUI.gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    public void LoadData()
    {  
        // Resets the button and tip that Produce swaps, so a reopened window starts idle.
        thisUI.Find("window/btn_produce").gameObject.SetActive(true);
        thisUI.Find("window/produce_tip").gameObject.SetActive(false);

        thisUI.Find("window/btn_produce/cost/num").GetComponent<Text>().text = GameDefine.ChouCostGem.ToString();
        GameLogic.ColorCost(GameDefine.ChouCostGem, -1, 1, thisUI.Find("window/btn_produce/cost/num").gameObject);

    }

    public void DealWithData()
    {

    }

    public void Produce()
    {
        if(GameDefine.ChouCostGem > GameData.Player.Gem)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(295)); // 星钻不足
            return;
        }

        GameData.SetGem( -GameDefine.ChouCostGem);

        GameLogic.WorldTimePause();
        machine.GetComponent<Animator>().SetTrigger("produce");
        thisUI.Find("window/btn_produce").gameObject.SetActive(false);
        thisUI.Find("window/produce_tip").gameObject.SetActive(true);

        // One value drives both the UI cover and the delayed call, so input stays covered until
        // ProduceFinish runs. Invoke finds the method by name, so renaming ProduceFinish means
        // changing this string too.
        float tickwaittime = 6;
        Game.GetComponent<GameLogic>().ShowUICover(tickwaittime);
        Invoke("ProduceFinish", tickwaittime); // 抽取动画6秒后结束
    }

    public void ProduceFinish()
    {
        CloseWindow();

        // This stamp restarts the cooldown that OpenWindow and the countdown in UI_Npc check.
        GameData.Player.Chou_Time = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        // Prefab pool 1 replaces pool 0 once TechUnlock entry 39 is 1.
        int prefabid = GameLogic.GetNpcRandomPrefab( 0 );
        if(GameData.Player.TechUnlock[39] == 1)
        {
            prefabid = GameLogic.GetNpcRandomPrefab(1);
        }
        GameLogic.CreateNpc(prefabid);
        // The last entry of GameData.Npcs is taken as the NPC that CreateNpc just added.
        int npcId = GameData.Npcs[GameData.Npcs.Count - 1];

        SetNpcTalentAndAbility(npcId);

        GameLogic.WorldTimeContinue();
        Game.GetComponent<UI_NpcDetail>().OpenWindow2(npcId);

        Game.GetComponent<UI_Npc>().CloseWindow();

        if (GameData.Npcs.Count > GameDefine.UnlockWorldNeedBotNum)
        {
            GameLogic.GameUI.Find("function2/btn_backtoworld/lock").gameObject.SetActive(false);
        }

        GameLogic.CheckCanChou();
    }

    private void SetNpcTalentAndAbility(int npcId)
    {
        //天赋
        int specialnum = 3;
        // Every talent index starts as a candidate. Three are drawn without replacement and set to
        // the top level, so at least three talents are needed.
        List<int> unspecialtalents = new List<int>();
        for (int i = 0; i < GameData.Npc.Talent.Count; i++)
        {
            unspecialtalents.Add(i);
        }
        for (int k = 0; k < specialnum; k++)
        {
            int random = UnityEngine.Random.Range(0, unspecialtalents.Count);
            // With an UpgradeNeedExp of length 6, a picked talent gets level 5 and experience
            // UpgradeNeedExp[4].
            GameData.Npc.Talent[unspecialtalents[random]][npcId] = GameConfig.Work.UpgradeNeedExp.Length - 1;
            GameData.Npc.TalentExp[unspecialtalents[random]][npcId] = GameConfig.Work.UpgradeNeedExp[GameConfig.Work.UpgradeNeedExp.Length - 2];
            unspecialtalents.RemoveAt(random);
        }
        for (int j = 0; j < unspecialtalents.Count; j++)
        {
            // Integer Random.Range excludes its upper bound, so each remaining talent gets a level
            // from 2 to Length-2 with experience UpgradeNeedExp[level-1]. For example, level 3
            // gets UpgradeNeedExp[2].
            int random = UnityEngine.Random.Range(2, GameConfig.Work.UpgradeNeedExp.Length - 1);
            GameData.Npc.Talent[unspecialtalents[j]][npcId] = random;
            GameData.Npc.TalentExp[unspecialtalents[j]][npcId] = GameConfig.Work.UpgradeNeedExp[random - 1];
        }

        // The float range times 1.5 gives 1.5 to 2.1 before the cap at maxNpcAbility.
        float ability = UnityEngine.Random.Range(1f, 1.4f) * 1.5f;
        if(ability > GameDefine.maxNpcAbility)
        {
            ability = GameDefine.maxNpcAbility;
        }
        GameData.Npc.Ability[npcId] = ability;

        GameLogic.SetNpcConsciousness(npcId, 30);

        GameData.Npc.Lab0Studied[npcId] = 1;
        GameData.Npc.Lab1Studied[npcId] = 1;
        GameData.Npc.Lab2Studied[npcId] = 1;
    }
}
