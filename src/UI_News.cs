/*
 * Shows up to 30 of the newest news items and lets the player answer the open ones. OpenWindow
 * clears old rows before cloning new ones from the template, and each row's OptionData.ID is its
 * index into the GameData.News lists. While the window is visible, Update redraws rows every
 * perWorldTime seconds. UpdateInfo shows each row as open with a countdown and two choices,
 * solved, or expired, according to News.State. The choice buttons pass the row to
 * GameNews.DealWithNews and then redraw.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_News : MonoBehaviour
{
    public Transform thisUI;
    private Transform list;

    float timekeeping;

    // Start is called before the first frame update
    void Start()
    {
        list = thisUI.Find("window/list/img_back/scroll/grid");
    }

    // Update is called once per frame
    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
        {
            return;
        }
        timekeeping += Time.deltaTime;
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            UpdateUI();
        }
    }

    public void OpenWindow()
    {
        // Clearing first stops rows from piling up if the window is opened again without being
        // closed.
        DealWithData();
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
        // Newest first. The break after the row for index Count - 30 caps the list at 30, so 50
        // items show indices 49 down to 20. With fewer than 30 items the loop just runs out.
        for (int i = GameData.News.Info.Count - 1; i >= 0; i--)
        {
            Transform child = Instantiate(list.Find("child"));
            child.SetParent(list, false);
            child.GetComponent<OptionData>().ID = i;

            // The icon is chosen by the item's EffectType through GameConfig.News.iconPath.
            Texture2D tex2d = (Texture2D)Resources.Load(GameConfig.News.iconPath[GameData.News.EffectType[i]]);
            Sprite s = Sprite.Create(tex2d, new Rect(new Vector2(0, 0), new Vector2(tex2d.width, tex2d.height)), new Vector2(0.5f, 0.5f));
            child.Find("icon").GetComponent<Image>().sprite = s;
            child.Find("info").GetComponent<Text>().text = GameData.News.Info[i];

            UpdateInfo(child);
            child.gameObject.SetActive(true);

            if (i == GameData.News.Info.Count - 30)
            {
                break;
            }
        }
    }

    public void DealWithData()
    {
        foreach (Transform child in list)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    private void UpdateInfo(Transform child)
    {
        int id = child.GetComponent<OptionData>().ID;
        if (GameData.News.EffectType[id] == 0 || GameData.News.EffectType[id] == 1)   //与员工相关，点进去查
        {
            // Rows of these two types are left in whatever state the template had.
            return;
        }

        if (GameData.News.State[id] == 0)
        {
            child.Find("solved").gameObject.SetActive(false);
            child.Find("notsolved").gameObject.SetActive(true);
            child.Find("expired").gameObject.SetActive(false);

            // Remaining time is EffectiveTime minus the value GetRealTimeLong gives for
            // CreateTime.
            float lefttime = GameData.News.EffectiveTime[id] - GameLogic.GetRealTimeLong(GameData.News.CreateTime[id]);
            child.Find("notsolved/time").GetComponent<Text>().text = GameLogic.GetCountdown(lefttime);

            int type = GameData.News.EffectType[id];
            // Choice labels come from the per-type config, indexed by EffectType rather than by
            // item.
            child.Find("notsolved/choice1/name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.News.Select0Id[type]);
            child.Find("notsolved/choice2/name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.News.Select1Id[type]);

        }
        else if (GameData.News.State[id] == 1)  //已处理
        {
            child.Find("solved").gameObject.SetActive(true);
            child.Find("notsolved").gameObject.SetActive(false);
            child.Find("expired").gameObject.SetActive(false);
        }
        else  //已过期
        {
            // Any State value other than 0 and 1 lands here.
            child.Find("solved").gameObject.SetActive(false);
            child.Find("notsolved").gameObject.SetActive(false);
            child.Find("expired").gameObject.SetActive(true);
        }
    }

    public void UpdateUI()
    {
        foreach (Transform child in list)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                UpdateInfo(child);
            }
        }
    }

    public void SelectYes(GameObject child)
    {
        int id = child.GetComponent<OptionData>().ID;
        // SelectYes passes true and SelectNo passes false. The whole list is then redrawn so the
        // row's new state shows at once.
        GameNews.DealWithNews(id, true);
        UpdateUI();
    }

    public void SelectNo(GameObject child)
    {
        int id = child.GetComponent<OptionData>().ID;
        GameNews.DealWithNews(id, false);
        UpdateUI();
    }

}
