/*
 * Shows a battle window for one NPC race. While it is open, world time stays paused through
 * GameLogic2, and after a delay GameLogic2 on the Game object resolves the fight for that race.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UI_Battle : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;
    private int race;

    #region UI基础功能
    public void OpenWindow(int NpcRace)
    {
        race = NpcRace;
        LoadData();
        thisUI.gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        // Cancelling here keeps a closed window from still triggering CalculateFighting.
        CancelInvoke("BattleOver");
        DealWithData();
    }
    #endregion

    #region 自定义
    public void LoadData()
    {
        GameLogic2.WorldTimePause();
        ShowBattle();
    }

    public void DealWithData()
    {
        GameLogic2.WorldTimeContinue();
    }

    void ShowBattle()
    {
        // The battle resolves after a fixed 5 s delay; closing the window earlier cancels it.
        Invoke("BattleOver", 5f);
    }

    void BattleOver()
    {
        Game.GetComponent<GameLogic2>().CalculateFighting(race);
    }
    #endregion

    void Start()
    {

    }

    void Update()
    {
        
    }
}
