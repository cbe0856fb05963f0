/*
 * Runs the study window for the NPC assigned to a lab. It lists the lab's studies, shows the NPC's
 * progress and starts a study when a row is picked. GotoStudy checks the NPC's error state, the
 * unlock, money and a consciousness cap, then charges the cost and closes the window behind a
 * cover. It plays the animations and invokes FinishStudy two seconds later, and the window reopens
 * after three seconds unless this study fills the progress. The fields curLabId, curNpcId,
 * curStudyId and IsGetGem carry state between these delayed calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Study : MonoBehaviour
{
    public Transform thisUI, Game, Npc;
    Transform list;
    /// <summary>
    /// Index into GameConfig.Study.LevelNameId for the title. -1 means none chosen yet and becomes
    /// 0 on load.
    /// </summary>
    int listIndex = -1;
    int curNpcId;
    /// <summary>
    /// Kept across opens, so reopening the same lab keeps the chosen listIndex, while a different
    /// lab resets it.
    /// </summary>
    int curLabId = -1;
    int curStudyId;
    /// <summary>
    /// Seconds since the progress bar was last refreshed.
    /// </summary>
    float timekeeping;
    /// <summary>
    /// Rolled in GotoStudy and read later by PlayAni and FinishStudy.
    /// </summary>
    bool IsGetGem;
    
    /// <summary>
    /// Opens for a lab object, taking the lab ID from its OptionData.
    /// </summary>
    public void OpenWindow(GameObject lab)
    {
        if (curLabId != lab.GetComponent<OptionData>().ID)
        {
            curLabId = lab.GetComponent<OptionData>().ID;
            listIndex = -1;
        }
        // The NPC is read from the lab on every open, even when the lab is unchanged.
        curNpcId = GameData.Lab.NpcId[curLabId];
        LoadData();
        thisUI.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Same as OpenWindow but takes the lab ID directly.
    /// </summary>
    public void OpenWindow2(int lab)
    {
        if (curLabId != lab)
        {
            curLabId = lab;
            listIndex = -1;
        }
        curNpcId = GameData.Lab.NpcId[curLabId];
        LoadData();
        thisUI.gameObject.SetActive(true);
    }
    
    public void CloseWindow()
    {
        GuideTip.CloseGuideTip(-99);
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }
    
    public void LoadData()
    {
        GuideTip.CloseGuideTip(2);
        GuideTip.CloseGuideTip(7);
        GuideTip.CloseGuideTip(10);
        
        if (listIndex == -1)
        {
            listIndex = 0;
        }
        // Builds the title, progress bar and rows for the current lab and listIndex.
        UpdateName();
        UpdateStudy();
        ShowNewUI();
    }

    public void DealWithData()
    {
        foreach (Transform child in list)
        {
            int ID = child.GetComponent<OptionData>().ID;
            if (ID != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// Steps listIndex and wraps around: with 4 level names, left from 0 gives 3 and right from 3
    /// gives 0.
    /// </summary>
    public void ChangeSelectType(bool left)
    {
        HideOldUI();
        
        if (left)
        {
            if (listIndex <= 0)
                listIndex = GameConfig.Study.LevelNameId.Length - 1;
            else
                listIndex--;
        }
        else
        {
            if (listIndex >= GameConfig.Study.LevelNameId.Length - 1)
                listIndex = 0;
            else
                listIndex++;
        }
        
        ShowNewUI();
    }
    
    private void HideOldUI()
    {    
        // With one child or fewer there are no clones to remove.
        if (list.childCount <= 1)
            return;
            
        foreach (Transform child in list)
        {
            int ID = child.GetComponent<OptionData>().ID;
            if (ID != -99)
            {
                // Destroy takes effect at the end of the frame, so removing rows inside this
                // foreach does not disturb the loop.
                Destroy(child.gameObject);
            }
        }
    }
    
    private void ShowNewUI()
    {
        // Only the title depends on listIndex. The rows below are chosen by curLabId alone.
        thisUI.Find("window/selecttype/img_back/name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Study.LevelNameId[listIndex]);
        
        for (int i = 0; i < GameConfig.Study.InfoId.Length; ++i)
        {
            // A study belongs to this lab when its Type equals the lab ID.
            if (curLabId == GameConfig.Study.Type[i])
            {
                Transform child = Instantiate(list.Find("child"));
                child.SetParent(list, false);
                child.GetComponent<OptionData>().ID = i;
                child.gameObject.SetActive(true);
                // A StudyUnlock value of 1 hides the lock, and any other value shows it.
                if (GameData.Player.StudyUnlock[i] == 1)
                    child.Find("lock").gameObject.SetActive(false);
                else
                    child.Find("lock").gameObject.SetActive(true);
                Texture2D texture = (Texture2D)Resources.Load(GameConfig.Study.iconPath[i]);
                Sprite icon = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
                child.Find("icon").GetComponent<Image>().sprite = icon;
                child.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Study.NameId[i]);                
                child.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Study.InfoId[i]);
                child.Find("cost/num").GetComponent<Text>().text = GameConfig.Study.Cost[i].ToString();
                GameLogic.ColorCost(GameConfig.Study.Cost[i], -1, 0, child.Find("cost/num").gameObject);                                                                                                          
            }            
        }
    }

    public void GotoStudy(GameObject child)
    {
        // An NPC in an error state cannot study. The window closes and the NPC detail window opens
        // to repair it.
        if (GameData.Npc.ErrorState[curNpcId] >= 1)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(443));
            CloseWindow();
            Game.GetComponent<UI_NpcDetail>().OpenWindow2(curNpcId);
            Game.GetComponent<UI_NpcDetail>().RepairNpc();
            return;
        }
        
        int ID = child.GetComponent<OptionData>().ID;
        int effectType = GameConfig.Study.EffectType[ID];
        curStudyId = ID;
        
        // A locked study sends the player to the lab device window instead.
        if (GameData.Player.StudyUnlock[ID] != 1)
        {
            Game.GetComponent<UI_LabDevice>().OpenWindow2(curLabId);
            return;        
        }
        
        if (GameData.Player.Money < GameConfig.Study.Cost[ID])
        {
            GameLogic.SystemMsg(LanguageBase.GetString(294));
            return;        
        }
        
        // Effect type 6 is refused once the NPC's consciousness has reached the maximum.
        if (effectType == 6 && GameData.Npc.Consciousness[curNpcId] >= GameDefine.maxNpcConsciousness)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(445));
            return;                
        }
        
        GuideTip.CloseGuideTip(3);
        // The cost is taken only after all the checks have passed.
        GameData.SetMoney(-GameConfig.Study.Cost[ID]);   
        // If this study reaches the cap, for example 80 + 25 against 100, the window stays closed.
        // Otherwise it reopens after 3 seconds, one second after FinishStudy has run.
        if (GameData.Npc.curStudy[curNpcId] + GameConfig.Study.Progress[curStudyId] >= GameData.Npc.maxStudy[curNpcId])
        {
            HideWindow(3.0f, false);
        }
        else
        {
            HideWindow(3.0f, true);
        }
        
        
        IsGetGem = false;
        
        // The gem chance applies only once the guide index is past GuideIndex_01. With limits of
        // 100 and 90, a roll from 0 to 100 must exceed 90, which gives about a 10% chance.
        if (GameData.Player.GuideTipIndex > GameDefine.GuideIndex_01 && Random.Range(0f, GameDefine.StudyingGetGemProb[0]) > GameDefine.StudyingGetGemProb[1])
            IsGetGem = true;

        // IsGetGem has to be set before this delayed call and before PlayAni, because both read
        // it.
        Invoke("FinishStudy", 2.0f);        
        PlayAni();
        
        // Stays true until FinishStudy clears it.
        GameLogic.IsManualStudy = true;
        
        // If the NPC list or NPC window is open, it is closed and the camera moves to the NPC's
        // lab over 0.5 seconds.
        if (Game.GetComponent<UI_NpcList>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_NpcList>().CloseWindow();
            Game.GetComponent<GameLogic>().NpcMovetoLab_CameraMove(GameData.Npc.Lab[curNpcId], 0.5f);
        }
            
        if (Game.GetComponent<UI_Npc>().thisUI.gameObject.activeSelf)
        {
            Game.GetComponent<UI_Npc>().CloseWindow();
            Game.GetComponent<GameLogic>().NpcMovetoLab_CameraMove(GameData.Npc.Lab[curNpcId], 0.5f);
        }
    }
    
    private void FinishStudy()
    {
        // Reads curStudyId and IsGetGem as they stand when the invoke fires.
        GameLogic.NpcFinishStudy(curNpcId, curStudyId, IsGetGem);
        UpdateStudy();
        GameLogic.IsManualStudy = false;
    }
    
    private void HideWindow(float time, bool reOpen)
    {
        // CloseWindow destroys the rows, and ShowWindow rebuilds them through LoadData.
        CloseWindow();
        Game.GetComponent<GameLogic>().ShowUICover(time);
        if (reOpen)
            Invoke("ShowWindow", time);
    }
    
    private void ShowWindow()
    {        
        thisUI.gameObject.SetActive(true);
        LoadData();
    }
    
    private void PlayAni()
    {    
        // Triggers the lab device's study animation, then plays action 6 on the NPC for a gem
        // roll, or action 2 otherwise.
        GameLogic.Labs[GameData.Npc.Lab[curNpcId]].Find("device").GetComponent<Animator>().SetTrigger("study");
        
        foreach (Transform child in Npc)
        {
            if (child.GetComponent<OptionData>().ID == curNpcId)
            {
                if (IsGetGem)
                    child.GetComponent<RoleAni>().Action(6);
                else
                    child.GetComponent<RoleAni>().Action(2);
                // Only the first NPC with a matching ID is animated.
                break;
            }
        }    
    }
    
    private void UpdateName()
    {
        thisUI.Find("window/name").GetComponent<Text>().text = GameData.Npc.Name[curNpcId];
    }
    
    private void UpdateStudy()
    {
        float value = GameData.Npc.curStudy[curNpcId] / GameData.Npc.maxStudy[curNpcId];
        // Capped at 1 so that overshoot shows as 100%.
        value = Mathf.Min(1.0f, value);        
        
        // A LabStudiedMark of 1 for this lab and NPC always shows the bar as full.
        if (GameData.Npc.LabStudiedMark[curLabId][curNpcId] == 1)
            value = 1.0f;
        
        thisUI.Find("window/study/Slider").GetComponent<Slider>().value = value;
        // Shown with two decimals, so a value of 0.755 reads "75.50%".
        thisUI.Find("window/study/num").GetComponent<Text>().text = (value * 100).ToString("f2") + "%";
    }
    
    void Start()
    {
        list = thisUI.Find("window/list/scroll/grid");
    }
    
    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
            return;
            
        timekeeping += Time.deltaTime;
        // While the window is open, progress refreshes every perWorldTime seconds. The counter
        // resets to 0, which drops any excess time.
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0f;
            UpdateStudy();
        }
    }
}
