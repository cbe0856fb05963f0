/*
 * Shows story events in order. NextEvent opens the window for the player's current event, which
 * pauses world time, and fills in the prompt and the reward badges of the event's two options.
 * Choose applies the picked option's relationship effect for each race and its gem reward. It then
 * advances the event counter and world time, passes the old relationships to GameLogic2 for
 * comparison, and starts a round.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Event : MonoBehaviour
{
    public Transform thisUI;
    public Transform Game;
    private Transform Ask;


    private int eventId;

    #region 打开,关闭UI

    public void NextEvent()
    {
        // Does nothing once every configured event has been shown.
        if(GameData.Player.CurEventId >= GameConfig.Event.InfoId.Length)
        {
            return;
        }

        eventId = GameData.Player.CurEventId;
        OpenWindow();
        ShowNextEvent();
    }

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


    #region 加载数据,退出处理数据

    public void LoadData()
    {
        // World time stays paused from opening until CloseWindow resumes it.
        GameLogic2.WorldTimePause();
    }

    public void DealWithData()
    {
        GameLogic2.WorldTimeContinue();
    }

    #endregion


    #region 剧情发展

    void ShowNextEvent()
    {
        Ask.Find("img_tip/tip").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Event.InfoId[eventId]);
        Ask.Find("option1/reward").gameObject.SetActive(false);
        Ask.Find("option2/reward").gameObject.SetActive(false);
        // Both reward badges start hidden and appear only for a positive reward.
        if (GameConfig.Event.Option1Reward[eventId] > 0)
        {
            Ask.Find("option1/reward").gameObject.SetActive(true);
            Ask.Find("option1/reward/num").GetComponent<Text>().text = GameConfig.Event.Option1Reward[eventId].ToString();
        }

        if (GameConfig.Event.Option2Reward[eventId] > 0)
        {
            Ask.Find("option2/reward").gameObject.SetActive(true);
            Ask.Find("option2/reward/num").GetComponent<Text>().text = GameConfig.Event.Option2Reward[eventId].ToString();
        }
    }

    #endregion


    #region 选择

    public void Choose(int index)
    {
        // index 0 or 1 selects option one or two. Each effect table holds, for every event, one
        // value per race.
        int[][][] optionEffects = new int[][][] { GameConfig.Event.Option1Effect, GameConfig.Event.Option2Effect };
        int[][] optionRewards = new int[][] { GameConfig.Event.Option1Reward, GameConfig.Event.Option2Reward };

        // A copy: the snapshot of the old values that RaceRelationshipChange compares with.
        int[] raceRelationship = (int[])GameData.Player.RaceRelationship.Clone();
        for (int i = 0; i < GameData.Player.RaceRelationship.Length; ++i)
        {
            GameData.SetRaceRelationship(i, optionEffects[index][eventId][i]);
        }
        if (optionRewards[index][eventId] > 0)
        {
            GameData.SetGem(optionRewards[index][eventId]);
        }

        // The counter moves on before the round starts, so the next NextEvent shows the following
        // event.
        GameData.Player.CurEventId++;
        GameData.WorldTimeGo2();
        Game.GetComponent<GameLogic2>().RaceRelationshipChange(raceRelationship);
        Game.GetComponent<GameLogic2>().RoundGo();


    }

    #endregion

    void Start()
    {
        // Ask is found in Start, so ShowNextEvent cannot run before Start.
        Ask = thisUI.Find("window/ask");
    }

    // Update is called once per frame
    void Update()
    {

    }
}
