/*
 * Drives a Unity technology window that shows one category at a time: a scrolling list of rows
 * cloned from a template, and a "maze" page whose light objects mark unlocked technologies and the
 * one being researched. Opening loads a category and builds rows and lights from
 * GameConfig.Technology and GameData.Player. Closing or switching category hides the maze page and
 * destroys the cloned rows, so every build must be paired with a teardown or rows pile up.
 * Starting research with money, or finishing it early with gems, changes player state and then
 * repaints, and Update repaints on a fixed interval while the window is visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Technology : MonoBehaviour
{
    public Transform thisUI;

    public Transform Game;

    /// <summary>
    /// Cached in Start together with maze and reduce, so none of the public methods work before
    /// Start has run.
    /// </summary>
    Transform list;

    Transform maze;

    Transform reduce;

    /// <summary>
    /// Category currently shown. It persists after closing, so OpenWindow reopens the last
    /// category; -1 asks LoadData to choose one.
    /// </summary>
    int listIndex = 0;

    /// <summary>
    /// Seconds accumulated since the last periodic refresh in Update.
    /// </summary>
    float timekeeping = 0;

    public void OpenWindow()
    {
        LoadData();

        thisUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// Opens on a given category; passing -1 lets LoadData pick the category.
    /// </summary>
    public void OpenWindow2(int index)
    {
        listIndex = index;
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
        // The loop keeps overwriting listIndex, so the category chosen is that of the last
        // still-locked technology; if entries 2 and 5 are locked, Type[5] wins. If every
        // technology is unlocked, the index stays -1 and falls back to 0.
        if(listIndex == -1)
        {
            for (int i = 0; i < GameData.Player.TechUnlock.Count; i++)
            {
                if (GameData.Player.TechUnlock[i] != 1)
                {
                    listIndex = GameConfig.Technology.Type[i];
                }
            }
        }
        if (listIndex == -1)
            listIndex = 0;

        ShowNewUI();
    }

    public void DealWithData()
    {
        HideOldUI();
    }

    public void ChangeSelectType(bool left)
    {
        // The old page must be hidden before listIndex changes, because HideOldUI looks up the
        // maze page by the current index. The index then wraps over TypeNameId.Length: with 4
        // categories, left from 0 gives 3 and right from 3 gives 0.
        HideOldUI();

        if (left)
        {
            if (listIndex <= 0)
                listIndex = GameConfig.Technology.TypeNameId.Length - 1;
            else
                listIndex -= 1;
        }
        else
        {
            if (listIndex >= GameConfig.Technology.TypeNameId.Length - 1)
                listIndex = 0;
            else
                listIndex += 1;
        }

        ShowNewUI();
    }

    void HideOldUI()
    {
        // Only the maze page itself is hidden; lights switched on inside it keep their state until
        // the page is shown again.
        maze.Find(string.Format("maze ({0})", listIndex)).gameObject.SetActive(false);

        foreach (Transform t in list)
        {
            int i = t.GetComponent<OptionData>().ID;
            // Rows whose ID is -99 are kept, and every clone made by ShowNewUI carries a config
            // index of 0 or more, so all clones go. Destroy takes effect at the end of the frame,
            // so when ShowNewUI runs in the same frame its UpdateUnlock still enumerates the dying
            // rows. Every child of list needs an OptionData.
            if (i != -99)
            {
                Destroy(t.gameObject);
            }
        }
    }

    void ShowNewUI()
    {
        thisUI.Find("window/selecttype/img_back/name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Technology.TypeNameId[listIndex]);

        //迷宫
        maze.Find(string.Format("maze ({0})", listIndex)).gameObject.SetActive(true);

        // Category 3 uses idle text 471; the other categories use 472.
        if (listIndex == 3)
            thisUI.Find("window/noresearch").GetComponent<Text>().text = LanguageBase.GetString(471);
        else
            thisUI.Find("window/noresearch").GetComponent<Text>().text = LanguageBase.GetString(472);

        //列表
        bool b_showTip = true;
        for (int i = 0; i < GameConfig.Technology.NameId.Length; i++)
        {
            if (GameConfig.Technology.Type[i] == listIndex)
            {
                // list.Find("child") keeps returning the template because Unity names each clone
                // "child(Clone)".
                Transform child = Instantiate(list.Find("child"));
                child.SetParent(list, false);
                child.GetComponent<OptionData>().ID = i;

                //迷宫
                Transform light = maze.Find(string.Format("maze ({0})", listIndex)).Find(string.Format("light ({0})", GameConfig.Technology.UI_Pos[i]));
                // The light is picked by UI_Pos, the slot on this category's maze page. It is
                // tagged with the technology index so UpdateResearch can map it back.
                light.GetComponent<OptionData>().ID = i;
                if (GameData.Player.TechUnlock[i] == 1)
                    light.gameObject.SetActive(true);

                // The icon is loaded by path from Resources, and the sprite covers the whole
                // texture with a centred pivot.
                Texture2D texture = (Texture2D)Resources.Load(GameConfig.Technology.iconPath[i]);
                Sprite sprite = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
                child.Find("icon").GetComponent<Image>().sprite = sprite;

                child.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Technology.NameId[i]);
                child.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Technology.InfoId[i]);

                child.gameObject.SetActive(true);

                // Category 3 rows stay hidden while TechUnlock is 0. So the no-entries tip appears
                // only when the category has no rows, or, for category 3, when none has a nonzero
                // TechUnlock.
                if (listIndex == 3)
                {
                    if (GameData.Player.TechUnlock[i] == 0)
                    {
                        child.gameObject.SetActive(false);
                    }
                    else
                    {
                        b_showTip = false;
                    }
                }
                else
                {
                    b_showTip = false;
                }
            }
        }

        //无黑科技提示
        thisUI.Find("window/list/tip_noblacktech").gameObject.SetActive(b_showTip);

        UpdateUnlock();

        // UpdateResearch is invoked by name 0.1 s later, so renaming that method breaks this call
        // without a compile error.
        Invoke("UpdateResearch", 0.1f);
    }

    public void GotoResearch(GameObject child)
    {
        int index = child.GetComponent<OptionData>().ID;

        // Category 3 entries are not researched here; they open the company window for their
        // CompanyId. Other entries pass four checks in order: no research running, not yet
        // unlocked, prerequisite unlocked, enough money. Each failure shows its message and stops.
        if(GameConfig.Technology.Type[index] == 3)
        {
            Game.GetComponent<UI_Company>().OpenWindow(GameConfig.Technology.CompanyId[index]);
        }
        else
        {
            if (GameData.Player.ResearchTechId > -1)
            {
                GameLogic.SystemMsg(LanguageBase.GetString(473));
                return;
            }

            if (GameData.Player.TechUnlock[index] == 1)
            {
                GameLogic.SystemMsg(LanguageBase.GetString(474));
                return;
            }

            // FrontUnlock of -1 means there is no prerequisite. Otherwise it is the index of the
            // technology that must be unlocked first, and that technology's name fills message
            // 475.
            if(GameConfig.Technology.FrontUnlock[index] > -1 && GameData.Player.TechUnlock[GameConfig.Technology.FrontUnlock[index]] != 1)
            {
                GameLogic.SystemMsg(string.Format(LanguageBase.GetString(475), LanguageBase.GetString(GameConfig.Technology.NameId[GameConfig.Technology.FrontUnlock[index]])));
                return;
            }

            if(GameData.Player.Money < GameConfig.Technology.Cost[index])
            {
                GameLogic.SystemMsg(LanguageBase.GetString(294));
                return;
            }

            // Money is charged up front. ResearchTechId of 0 or more marks research as running.
            // The local-time start string is later passed to GameLogic.GetRealTimeLong and
            // compared against the required time.
            GameData.SetMoney_L(-GameConfig.Technology.Cost[index]);
            GameData.Player.ResearchTechId = index;
            GameData.Player.Research_Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            //系统提示
            GameLogic.SystemMsg(string.Format(LanguageBase.GetString(476), LanguageBase.GetString(GameConfig.Technology.NameId[index])));

            UpdateResearch();
        }
    }

    /// <summary>
    /// Shows exactly one status marker per row. For normal rows that is unLock when unlocked,
    /// unLocking when the row is the running research, and otherwise cost with its price coloured
    /// by ColorCost. Category 3 rows drop the cost and progress states: unlocked, else half_black
    /// when GameLogic.CanGetHalfBlackTechEffect accepts the row's CompanyId, else lock_black.
    /// </summary>
    public void UpdateUnlock()
    {
        foreach (Transform t in list)
        {
            int i = t.GetComponent<OptionData>().ID;
            if(i != -99)
            {
                bool b_unlocked = false;
                bool b_unlocking = false;
                bool b_cost = false;

                if(GameData.Player.TechUnlock[i] == 1)
                {
                    b_unlocked = true;
                    b_unlocking = false;
                    b_cost = false;
                }
                else
                {
                    b_unlocked = false;
                    b_unlocking = false;
                    b_cost = true;
                    t.Find("cost/num").GetComponent<Text>().text = GameConfig.Technology.Cost[i].ToString();
                    GameLogic.ColorCost(-1, GameConfig.Technology.Cost[i], 0, t.Find("cost/num").gameObject);

                    if(GameData.Player.ResearchTechId == i)
                    {
                        b_unlocking = true;
                        b_cost = false;
                    }
                }

                bool b_half_black = false;
                bool b_lock_black = false;

                if (GameConfig.Technology.Type[i] == 3)
                {
                    b_unlocking = false;
                    b_cost = false;
                    if (GameData.Player.TechUnlock[i] == 1)
                    {
                        b_unlocked = true;
                    }
                    else
                    {
                        if(GameLogic.CanGetHalfBlackTechEffect(GameConfig.Technology.CompanyId[i]))
                        {
                            b_half_black = true;
                        }
                        else
                        {
                            b_lock_black = true;
                        }
                    }
                }

                t.Find("unLock").gameObject.SetActive(b_unlocked);
                t.Find("unLocking").gameObject.SetActive(b_unlocking);
                t.Find("cost").gameObject.SetActive(b_cost);
                t.Find("half_black").gameObject.SetActive(b_half_black);
                t.Find("lock_black").gameObject.SetActive(b_lock_black);
            }
        }
    }

    void UpdateResearch()
    {
        if(GameData.Player.ResearchTechId > -1)
        {
            thisUI.Find("window/research").gameObject.SetActive(true);
            thisUI.Find("window/noresearch").gameObject.SetActive(false);

            float f_need = GameLogic.GetResearchTechTime(GameData.Player.ResearchTechId);
            // Progress is elapsed over required time, capped at 1. For example, 600 required and
            // 150 elapsed give 0.25 and a countdown of 450. Only the slider is capped, so the
            // countdown receives a negative span once elapsed time exceeds the required time.
            float f_pg_now = GameLogic.GetRealTimeLong(GameData.Player.Research_Time) / f_need; f_pg_now = Mathf.Min(1, f_pg_now);

            thisUI.Find("window/research/Slider").GetComponent<Slider>().value = f_pg_now;

            float f_timelong = f_need - GameLogic.GetRealTimeLong(GameData.Player.Research_Time);
            thisUI.Find("window/research/progress").GetComponent<Text>().text = GameLogic.GetCountdown(f_timelong);

            thisUI.Find("window/research/name").GetComponent<Text>().text = string.Format(LanguageBase.GetString(477), LanguageBase.GetString(GameConfig.Technology.NameId[GameData.Player.ResearchTechId]));
        }
        else
        {
            thisUI.Find("window/research").gameObject.SetActive(false);
            thisUI.Find("window/noresearch").gameObject.SetActive(true);
        }

        // Every child of the maze page needs an OptionData and an Animator. Unlocked lights rest
        // with "light" false, and the running research's light animates with "light" true. The
        // bool is written only when it differs, and lights matching neither case keep their state.
        foreach (Transform t in maze.Find(string.Format("maze ({0})", listIndex)))
        {
            int i = t.GetComponent<OptionData>().ID;
            if (i != -99)
            {
                if (GameData.Player.TechUnlock[i] == 1)
                {
                    t.gameObject.SetActive(true);
                    if(t.GetComponent<Animator>().GetBool("light"))
                        t.GetComponent<Animator>().SetBool("light", false);
                }
                if (GameData.Player.ResearchTechId == i)
                {
                    t.gameObject.SetActive(true);
                    if(!t.GetComponent<Animator>().GetBool("light"))
                        t.GetComponent<Animator>().SetBool("light", true);
                }
            }
        }
    }

    public void OpenReduce()
    {
        reduce.gameObject.SetActive(true);
        reduce.Find("img_back/btn_reducebygem/cost").GetComponent<Text>().text = GetReduceCost().ToString();

        GameLogic.ColorCost(GetReduceCost(), -1, 1, reduce.Find("img_back/btn_reducebygem/cost").gameObject);
    }

    int GetReduceCost()
    {
        // The gem price scales with remaining time: NeedTime minus elapsed, divided by
        // GetTechRightNowCostBaseTime, times GetTechRightNowCostBase. It is clamped between
        // MinGetTechRightNowCost and that base, then truncated. With base 100, base time 3600 and
        // 1800 remaining, the price is 50. ResearchTechId must be a valid index here, so call this
        // only while research is running.
        float f_cost = (GameConfig.Technology.NeedTime[GameData.Player.ResearchTechId] - GameLogic.GetRealTimeLong(GameData.Player.Research_Time)) / GameDefine.GetTechRightNowCostBaseTime * GameDefine.GetTechRightNowCostBase;
        if (f_cost > GameDefine.GetTechRightNowCostBase)
            f_cost = GameDefine.GetTechRightNowCostBase;
        else if (f_cost < GameDefine.MinGetTechRightNowCost)
            f_cost = GameDefine.MinGetTechRightNowCost;

        return (int)f_cost;
    }

    public void CloseReduce()
    {
        reduce.gameObject.SetActive(false);
    }

    public void FinishResearch()
    {
        // The price is recomputed when the button is pressed, so it can differ from the figure
        // OpenReduce displayed earlier.
        int i_cost = GetReduceCost();
        if(GameData.Player.Gem < i_cost)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(295));
            return;
        }

        GameData.SetGem(-i_cost);
        GameLogic.FinishResearch();

        CloseReduce();

        //刷新UI
        UpdateUnlock();
        UpdateResearch();
    }

    // Use this for initialization
    void Start ()
    {
        list = thisUI.Find("window/list/scroll/grid");
        maze = thisUI.Find("window/maze");
        reduce = thisUI.Find("window/reduce");
	}

    // Update is called once per frame
    void Update ()
    {
        if (!thisUI.gameObject.activeSelf)
            return;

        timekeeping += Time.deltaTime;
        // Resetting to 0 instead of subtracting drops any overshoot, so refreshes are at least
        // perWorldTime apart.
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            UpdateResearch();
            UpdateUnlock();
        }
    }
}
