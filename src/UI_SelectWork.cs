/*
 * Lists the work types an NPC can take and assigns the chosen one. OpenWindow stores the NPC and
 * pauses world time, and LoadData clones one row for each work type the NPC has talent for.
 * SelectWork applies the choice and ends in CloseWindow, which resumes time and destroys the
 * clones. Each row's OptionData ID carries its work type from LoadData to SelectWork.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_SelectWork : MonoBehaviour
{
    public Transform thisUI, Game;
    Transform list;
    /// <summary>
    /// The NPC the window was opened for, -1 until OpenWindow sets it.
    /// </summary>
    int curNpcId = -1;
    
    public void OpenWindow(int npcId)
    {
        // This must be set before LoadData, which indexes the talent table by it.
        curNpcId = npcId;
        GameLogic.WorldTimePause();
        LoadData();
        thisUI.gameObject.SetActive(true);
    }
    
    public void CloseWindow()
    {
        // Pairs with the WorldTimePause in OpenWindow.
        GameLogic.WorldTimeContinue();
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }
    
    public void LoadData()
    {
        for (int i = 0; i < GameData.Npc.Talent.Count; ++i)
        {
            // A talent value above 0 for this NPC makes work type i selectable.
            if (GameData.Npc.Talent[i][curNpcId] > 0)
            {
                // Each row is cloned from the "child" entry under the grid. Passing false to
                // SetParent lets the clone take the grid's layout instead of keeping its world
                // position.
                Transform child = Instantiate(list.Find("child"));
                child.SetParent(list, false);
                child.GetComponent<OptionData>().ID = i;
                Texture2D texture = (Texture2D)Resources.Load(GameConfig.Work.iconPath[i]);
                Sprite icon = Sprite.Create(texture, new Rect(new Vector2(0, 0), new Vector2(texture.width, texture.height)), new Vector2(0.5f, 0.5f));
                child.Find("icon").GetComponent<Image>().sprite = icon;
                child.Find("name").GetComponent<Text>().text = LanguageBase.GetString(GameConfig.Work.TypeNameId[i]);
                child.Find("txt_curnum/num").GetComponent<Text>().text = GameData.GetNpcNumByWorkType(i).ToString();
                child.Find("txt_income/num").GetComponent<Text>().text = GameData.GetNpcIncomeByWorkId(curNpcId, i).ToString();
                child.gameObject.SetActive(true);
            }
        }
    }
    
    public void DealWithData()
    {
        // Destroys every row whose ID is not -99, so the clones go and rows marked -99 stay for
        // the next open.
        foreach (Transform child in list)
        {
            int ID = child.GetComponent<OptionData>().ID;
            if (ID != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }

    public void SelectWork(GameObject child)
    {
        int workId = child.GetComponent<OptionData>().ID;
        GameLogic.SetNpcWork(curNpcId, workId);

        // On the first assignment ever, this sets the flag, shows the buttons and opens the
        // outside window before this window closes.
        if (GameData.Player.IsFirstRobotGotoWork == 0)
        {
            GameData.Player.IsFirstRobotGotoWork = 1;
            GameLogic.ShowBtns();
            Game.GetComponent<UI_Outside>().OpenWindow();
        }
        
        CloseWindow();
    }
        
    void Start()
    {
        list = thisUI.Find("window/list/scroll/grid");
    }
    
    void Update()
    {
        
    }
}
