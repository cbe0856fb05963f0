/*
 * Runs the earning window for one NPC. It lists every earning action with its unlock state and
 * energy cost. On a click it checks the NPC's error state, the unlock and the energy, then plays a
 * six-second scene with the NPC under a separate camera. When the scene ends, StopEarnAni tears it
 * down and GetMoney deducts the energy and pays a randomized amount. curNpcId and curEarnId carry
 * the choice across that delay, and the static GameLogic.IsEarnBig flag, rolled at the start of
 * the scene, decides the bonus at the end.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Earn : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;
    public Transform SmallScene;
    public Camera OtherCamera;
    public Camera UICamera;

    /// <summary>
    /// NPC whose actions and energy are shown. Either OpenWindow variant sets it before LoadData
    /// reads it.
    /// </summary>
    private int curNpcId;
    private int curEarnId;

    private float timekeeping;

    #region 打开,关闭UI

    public void OpenWindow(GameObject lab)
    {
        GuideTip.CloseGuideTip(5);
        // Opened from a lab object: its OptionData.ID indexes GameData.Lab.NpcId to find the NPC.
        curNpcId = GameData.Lab.NpcId[lab.GetComponent<OptionData>().ID];
        LoadData();
        thisUI.gameObject.SetActive(true);
    }

    public void OpenWindow2(int npcId)
    {
        curNpcId = npcId;
        LoadData();
        thisUI.gameObject.SetActive(true);
    }
    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    #endregion


    #region 加载数据,退出处理数据

    public void LoadData()
    {
        UpdateName();
        UpdateEnergy();
        Transform list = thisUI.Find("window/list/scroll/grid");

        //生成
        for (int i = 0; i < GameConfig.Earn.InfoId.Length; ++i)
        {
            // One row per configured action. The clone's ID is the action index, and its lock
            // overlay stays visible unless EarnUnlock for that action is 1.
            Transform tempChild = Instantiate(list.Find("child"));
            tempChild.SetParent(list, false);
            tempChild.GetComponent<OptionData>().ID = i;
            tempChild.gameObject.SetActive(true);
            if (GameData.Player.EarnUnlock[i] == 1)
            {
                tempChild.Find("lock").gameObject.SetActive(false);
            }
            else
            {
                tempChild.Find("lock").gameObject.SetActive(true);
            }

            Texture2D tempTexture2D = (Texture2D)Resources.Load(GameConfig.Earn.iconPath[i]);
            Sprite tempSprite = Sprite.Create(tempTexture2D, new Rect(new Vector2(0, 0), new Vector2(tempTexture2D.width, tempTexture2D.height)), new Vector2(0.5f, 0.5f));
            tempChild.Find("icon").GetComponent<Image>().sprite = tempSprite;
            tempChild.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Earn.InfoId[i]);
            tempChild.Find("cost/num").GetComponent<Text>().text = GameConfig.Earn.Cost[i].ToString();

        }

    }

    public void DealWithData()
    {
        Transform list = thisUI.Find("window/list/scroll/grid");
        foreach (Transform child in list)
        {
            int tempIndex = child.GetComponent<OptionData>().ID;
            // Only the -99 template survives closing.
            if (tempIndex != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    #endregion


    #region 赚钱

    //赚钱按钮点击事件
    public void GotoEarn(GameObject child)
    {

        // An NPC whose ErrorState is 1 cannot earn. The window closes, and the NPC detail window
        // opens and starts the repair.
        if (GameData.Npc.ErrorState[curNpcId] == 1)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(443));
            CloseWindow();
            Game.GetComponent<UI_NpcDetail>().OpenWindow2(curNpcId);
            Game.GetComponent<UI_NpcDetail>().RepairNpc();
            return;
        }


        curEarnId = child.GetComponent<OptionData>().ID;

        // A locked action sends the player to the technology window instead.
        if (GameData.Player.EarnUnlock[curEarnId] != 1)
        {
            Game.GetComponent<UI_Technology>().OpenWindow();
            return;
        }

        // Energy is only checked here. It is deducted in GetMoney once the animation ends.
        if (GameData.Npc.curEnergy[curNpcId] < GameConfig.Earn.Cost[curEarnId])
        {
            GameLogic.SystemMsg(LanguageBase.GetString(444));
            return;
        }

        GuideTip.CloseGuideTip(6);


        PlayEarnAni();
    }

    void PlayEarnAni()
    {
        // Switches to the scene camera and hides the UI camera until StopEarnAni switches them
        // back.
        OtherCamera.gameObject.SetActive(true);
        UICamera.gameObject.SetActive(false);
        GameObject tempPlayerPrefabs = Resources.Load<GameObject>(GameConfig.Npc.prefabPath[GameData.Npc.PrefabId[curNpcId]]);
        GameObject myPlayer = Instantiate(tempPlayerPrefabs);
        myPlayer.transform.position = new Vector3(GameDefine.SmallSceneX, GameDefine.SmallSceneY, 0);
        myPlayer.transform.SetParent(SmallScene.Find("Npc"), false);
        myPlayer.GetComponent<OptionData>().ID = curNpcId;
        myPlayer.GetComponent<Touch2D>().index = -1;
        myPlayer.GetComponent<RoleAni>().STATE_EARN = 1;

        //遍历设置layer
        myPlayer.layer = 8;
        // Layer 8 goes to the root and, through GetComponentsInChildren with true, to every
        // descendant, inactive ones included.
        Transform[] tf = myPlayer.transform.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in tf)
        {
            t.gameObject.layer = 8;
        }

        // StopEarnAni runs after 6 seconds, the same length as the UI cover shown next.
        Invoke("StopEarnAni", 6);
        Game.GetComponent<GameLogic>().ShowUICover(6);

        //大概率
        if (UnityEngine.Random.Range(0, GameDefine.EarnBigProb[0]) > GameDefine.EarnBigProb[1])
        {
            // A roll from 0 up to EarnBigProb[0] that lands above EarnBigProb[1] marks this
            // earning as big. GetMoney reads the flag and clears it.
            GameLogic.IsEarnBig = true;
        }
    }

    void StopEarnAni()
    {
        OtherCamera.gameObject.SetActive(false);
        UICamera.gameObject.SetActive(true);
        // Removes every child under SmallScene/Npc, not only the NPC spawned for this earning.
        foreach (Transform child in SmallScene.Find("Npc"))
        {
            Destroy(child.gameObject);
        }

        GetMoney();
    }

    void GetMoney()
    {
        GameData.SetNpcCurEnergy(curNpcId, -GameConfig.Earn.Cost[curEarnId]);
        // The base payout varies by up to 10 percent either way and is truncated: an EarnMoney of
        // 1000 gives 900 to 1100.
        int tempMoney = (int)(GameConfig.Earn.EarnMoney[curEarnId] * UnityEngine.Random.Range(0.9f, 1.1f));
        if (GameLogic.IsEarnBig)
        {
            // A big earning multiplies the randomized amount by EarnBigFactor and also sets
            // IsGetBigMoney.
            tempMoney = (int)(tempMoney * GameDefine.EarnBigFactor);
            GameLogic.IsGetBigMoney = true;
        }

        GameData.SetMoney(tempMoney);
        GameData.SetMonthMoney(tempMoney);
        UpdateEnergy();
        // Cleared so the next earning starts without the bonus.
        GameLogic.IsEarnBig = false;
    }

    #endregion


    #region 刷新数据

    void UpdateName()
    {
        thisUI.Find("window/name").GetComponent<Text>().text = GameData.Npc.Name[curNpcId];
    }

    void UpdateEnergy()
    {
        // Casting before the division keeps the ratio fractional: 30 of 120 energy gives 0.25 and
        // the label 30/120.
        thisUI.Find("window/energy/Slider").GetComponent<Slider>().value = (float)GameData.Npc.curEnergy[curNpcId] / GameData.Npc.maxEnergy[curNpcId];
        thisUI.Find("window/energy/num").GetComponent<Text>().text = String.Format("{0}/{1}", GameData.Npc.curEnergy[curNpcId], GameData.Npc.maxEnergy[curNpcId]);
    }

    #endregion




    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
        {
            return;
        }

        // Energy is refreshed once per world tick while the window is visible.
        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            UpdateEnergy();
        }

    }
}
