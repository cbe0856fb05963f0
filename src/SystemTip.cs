/*
 * Shows modal tip dialogs cloned from four prefabs into the Tip container, pausing world time and
 * showing the UI_back backdrop while they are open. Their OptionData holds an NPC or company id in
 * ID, and ID2 marks whether closing should open the news window. CloseTip, ViewNpc and ViewConpany
 * take the dialog object itself, resume time only when it is the last child of Tip, then destroy
 * it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SystemTip : MonoBehaviour
{
    public Transform Game;
    public Transform UI_systemTip;
    public Transform UI_systemTip_npc;
    public Transform UI_systemTip_blacktech;
    public Transform UI_systemTip_exchangegem;

    public Transform UI_back;
    public Transform Tip;
    /// <summary>
    /// Set from the shownews argument of the latest ShowTip call; closing reads each dialog's own
    /// ID2 instead.
    /// </summary>
    public bool IsShowNews;

    public void ShowTip(string tip, bool shownews)
    {
        IsShowNews = shownews;
        GameLogic.WorldTimePause();
        UI_back.gameObject.SetActive(true);

        // Created without a parent at (0, 960, 0); SetParent with worldPositionStays false then
        // uses that as the local position under Tip.
        Transform other = Instantiate(UI_systemTip, new Vector3(0, 960, 0), UI_systemTip.rotation);
        other.SetParent(Tip, false);
        other.Find("img_back/img_txtback/txt_tip").GetComponent<Text>().text = tip;
        if (shownews) {
            // With news pending the confirm button shows text 459 instead of 1, and ID2 = 1 makes
            // CloseTip open the news window.
            other.Find("img_back/btn_confirm/Text").GetComponent<Text>().text = LanguageBase.GetString(459);
            other.GetComponent<OptionData>().ID2 = 1;
        } else {
            other.Find("img_back/btn_confirm/Text").GetComponent<Text>().text = LanguageBase.GetString(1);
            other.GetComponent<OptionData>().ID2 = 0;
        }
        other.gameObject.SetActive(true);
    }

    public void CloseTip(GameObject self)
    {
        // Destroy takes effect at the end of the frame, so the closing dialog still counts here; a
        // count of 1 means no other tip stays open.
        if(Tip.childCount == 1)
        {
            UI_back.gameObject.SetActive(false);
            GameLogic.WorldTimeContinue();
        }

        if (self.GetComponent<OptionData>().ID2 == 1)
        {
            Game.GetComponent<UI_News>().OpenWindow();
        }

        Destroy(self);
    }

    public void SystemTip_Npc(string tip,int npcId)
    {
        GameLogic.WorldTimePause();

        UI_back.gameObject.SetActive(true);
        Transform other = Instantiate(UI_systemTip_npc, new Vector3(0, 960, 0), UI_systemTip_npc.rotation);
        other.SetParent(Tip, false);

        other.Find("img_back/img_txtback/txt_tip").GetComponent<Text>().text = tip;
        other.GetComponent<OptionData>().ID = npcId;
        other.GetComponent<OptionData>().ID2 = 0;
        
        other.gameObject.SetActive(true);
    }

    public void SystemTip_BlackTech(string tip, int comId)
    {
        GameLogic.WorldTimePause();

        UI_back.gameObject.SetActive(true);
        Transform other = Instantiate(UI_systemTip_blacktech, new Vector3(0, 960, 0), UI_systemTip_blacktech.rotation);
        other.SetParent(Tip, false);

        other.Find("img_back/img_txtback/txt_tip").GetComponent<Text>().text = tip;
        other.GetComponent<OptionData>().ID = comId;
        other.GetComponent<OptionData>().ID2 = 0;

        other.gameObject.SetActive(true);
    }

    public void SystemTip_ExchangeGem(string tip)
    {
        GameLogic.WorldTimePause();

        UI_back.gameObject.SetActive(true);
        Transform other = Instantiate(UI_systemTip_exchangegem, new Vector3(0, 960, 0), UI_systemTip_exchangegem.rotation);
        other.SetParent(Tip, false);

        other.Find("img_back/img_txtback/txt_tip").GetComponent<Text>().text = tip;
        other.gameObject.SetActive(true);
    }

    public void ViewNpc(GameObject self)
    {
        if (Tip.childCount == 1)
        {
            UI_back.gameObject.SetActive(false);
            GameLogic.WorldTimeContinue();
        }

        int npcId = self.GetComponent<OptionData>().ID;
        // An ID of -1 or below closes the dialog without opening the detail window.
        if (npcId > -1)
        {
            Game.GetComponent<UI_NpcDetail>().OpenWindow2(npcId);
        }

        // CloseTip repeats the last-child check and destroys the dialog; NPC dialogs have ID2 0,
        // so no news window opens.
        CloseTip(self);
    }

    public void ViewConpany(GameObject self)
    {
        if (Tip.childCount == 1)
        {
            UI_back.gameObject.SetActive(false);
            GameLogic.WorldTimeContinue();
        }

        int comId = self.GetComponent<OptionData>().ID;
        if (comId > -1)
        {
            Game.GetComponent<UI_Company>().OpenWindow(comId);
        }

        CloseTip(self);
    }
}
