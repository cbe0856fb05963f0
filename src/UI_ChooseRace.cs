/*
 * Lets the player pick a race at the start of a new game, then hands off to GameLogic2 to set up
 * the new game.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class UI_ChooseRace : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;

    #region UI基础功能
    public void OpenWindow()
    {
        LoadData();
        thisUI.gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }
    #endregion

    #region 自定义
    public void LoadData()
    {
    }

    public void DealWithData()
    {
    }

    public void Choose(GameObject child)
    {
        GameData.Player.PlayerRace = child.GetComponent<OptionData>().ID2;
        // Every race index except the chosen one is appended, e.g. with four entries in
        // RaceFighting and race 2 chosen, OtherRaceID gains 0, 1 and 3.
        for (int i = 0; i < GameData.World.RaceFighting.Length; i++)
        {
            if (GameData.Player.PlayerRace != i)
                GameData.World.OtherRaceID.Add(i);
        }

        Game.GetComponent<GameLogic2>().NewGameStart_DealData();
        CloseWindow();
        GameLogic.SystemTip("选择成功，游戏开始");
    }
    #endregion

    void Start()
    {

    }

    void Update()
    {
        
    }
}
