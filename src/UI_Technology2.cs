/*
 * Shows one flat list of future technologies from GameConfig.Technology2, one row cloned from a
 * template per entry, and lets the player start researching one by paying energy. OpenWindow
 * builds every row and CloseWindow destroys them, so the two calls must alternate. Research state
 * lives in GameData.Player.ResearchFutureTechId and FutureTechUnlock, and Update repaints the row
 * markers while the window is visible.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Technology2 : MonoBehaviour
{
    public Transform thisUI;

    /// <summary>
    /// Cached in Start, so OpenWindow and CloseWindow depend on Start having run.
    /// </summary>
    Transform list;

    float timekeeping = 0;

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

    public void LoadData()
    {

        // Every entry gets a row, with no category filter. list.Find("child") keeps finding the
        // template because clones are named "child(Clone)".
        for (int i = 0; i < GameConfig.Technology2.NameId.Length; i++)
        {
            Transform child = Instantiate(list.Find("child"));
            child.SetParent(list, false);
            child.GetComponent<OptionData>().ID = i;

            Texture2D texture = (Texture2D)Resources.Load(GameConfig.Technology2.iconPath[i]);
            Sprite sprite = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
            child.Find("icon").GetComponent<Image>().sprite = sprite;

            child.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Technology2.NameId[i]);
            child.Find("info").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Technology2.InfoId[i]);

            child.gameObject.SetActive(true);
        }

        UpdateUnlock();
    }

    public void DealWithData()
    {
        foreach (Transform t in list)
        {
            int i = t.GetComponent<OptionData>().ID;
            // Rows whose ID is -99 are kept. Every clone carries an index of 0 or more and is
            // destroyed at the end of the frame.
            if (i != -99)
            {
                Destroy(t.gameObject);
            }
        }
    }

    public void GotoResearch(GameObject child)
    {
        // The checks run in order: one future research at a time, not already unlocked, the
        // FrontUnlock prerequisite unlocked (-1 means none), and enough energy. Each failure shows
        // a message and stops.
        int index = child.GetComponent<OptionData>().ID;

        if (GameData.Player.ResearchFutureTechId > -1)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(473));
            return;
        }

        if (GameData.Player.FutureTechUnlock[index] == 1)
        {
            GameLogic.SystemMsg(LanguageBase.GetString(474));
            return;
        }

        if (GameConfig.Technology2.FrontUnlock[index] > -1 && GameData.Player.FutureTechUnlock[GameConfig.Technology2.FrontUnlock[index]] != 1)
        {
            GameLogic.SystemMsg(string.Format(LanguageBase.GetString(475), LanguageBase.GetString(GameConfig.Technology2.NameId[GameConfig.Technology2.FrontUnlock[index]])));
            return;
        }

        if (GameData.Player.Energy < GameConfig.Technology2.Cost[index])
        {
            GameLogic.SystemMsg(LanguageBase.GetString(294));
            return;
        }

        // Energy is charged immediately and the start time is stored as a local-time string. This
        // window shows no progress bar; the running entry only switches to its unLocking marker.
        GameData.SetEnergy_L(-GameConfig.Technology2.Cost[index]);
        GameData.Player.ResearchFutureTechId = index;
        GameData.Player.ResearchFutureTech_Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

        //系统提示
        GameLogic.SystemMsg(string.Format(LanguageBase.GetString(476), LanguageBase.GetString(GameConfig.Technology2.NameId[index])));
        UpdateUnlock();
    }

    /// <summary>
    /// Each row shows exactly one marker: unLock when unlocked, unLocking when it is the running
    /// future research, and otherwise cost with the energy price coloured by ColorCost.
    /// </summary>
    public void UpdateUnlock()
    {
        foreach (Transform t in list)
        {
            int i = t.GetComponent<OptionData>().ID;
            if (i != -99)
            {
                bool b_unlocked = false;
                bool b_unlocking = false;
                bool b_cost = false;

                if (GameData.Player.FutureTechUnlock[i] == 1)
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
                    t.Find("cost/num").GetComponent<Text>().text = GameConfig.Technology2.Cost[i].ToString();
                    GameLogic.ColorCost(-1, GameConfig.Technology2.Cost[i], 0, t.Find("cost/num").gameObject);

                    if (GameData.Player.ResearchFutureTechId == i)
                    {
                        b_unlocking = true;
                        b_cost = false;
                    }
                }

                t.Find("unLock").gameObject.SetActive(b_unlocked);
                t.Find("unLocking").gameObject.SetActive(b_unlocking);
                t.Find("cost").gameObject.SetActive(b_cost);
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        list = thisUI.Find("window/list/scroll/grid");
    }

    // Update is called once per frame
    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
            return;

        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.perWorldTime)
        {
            // Resetting to 0 drops any overshoot. Only row markers are repainted because this
            // window has no progress display.
            timekeeping = 0;

            UpdateUnlock();
        }
    }
}
