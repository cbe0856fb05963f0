/*
 * Same reward window flow as UI_Award: opening mutes BackgroundMusic and refreshes, closing calls
 * GameLogic.MusicInit and hides the choice panel, and Update refreshes every
 * GameDefine.perWorldTime seconds while open. It differs by reading the ad-view flag from
 * GameLogic2 and by handling a btn_removeAD button.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_Award2 : MonoBehaviour
{
    public Transform thisUI;
    /// <summary>
    /// Carries over between openings, as it is only reset when a refresh fires.
    /// </summary>
    private float timekeeping = 0;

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
        GameObject.Find("BackgroundMusic").gameObject.GetComponent<AudioSource>().mute = true;
        RefreshUI();
    }

    public void DealWithData()
    {
        GameLogic.MusicInit();
        CloseChoice();
    }

    public void OpenChoice()
    {
        thisUI.Find("window/choice").gameObject.SetActive(true);
    }
    public void CloseChoice()
    {
        thisUI.Find("window/choice").gameObject.SetActive(false);
    }

    public void RefreshUI()
    {
        // Once ads are removed, the view, get and remove-ad buttons and txt_tip are hidden, and
        // txt_tip1 shows AwardLeftTime through format string 166; at zero or below the get button
        // replaces that text.
        if (GameLogic.IsADRemoved())
        {
            thisUI.Find("window/btn_view").gameObject.SetActive(false);
            thisUI.Find("window/btn_get").gameObject.SetActive(false);
            thisUI.Find("window/btn_removeAD").gameObject.SetActive(false);
            thisUI.Find("window/txt_tip").gameObject.SetActive(false);
            thisUI.Find("window/txt_tip1").gameObject.SetActive(true);
            thisUI.Find("window/txt_tip1").GetComponent<Text>().text = string.Format(LanguageBase.GetString(166), GameData.Player.AwardLeftTime);
            if (GameData.Player.AwardLeftTime <= 0)
            {
                thisUI.Find("window/btn_get").gameObject.SetActive(true);
                thisUI.Find("window/txt_tip1").gameObject.SetActive(false);
            }
        }
        else
        {
            // The remove-ad button shows in both branches whenever ads are still on; only view and
            // get swap on viewAD_Award == 1.
            if (GameLogic2.viewAD_Award == 1)
            {
                thisUI.Find("window/btn_view").gameObject.SetActive(false);
                thisUI.Find("window/btn_get").gameObject.SetActive(true);
                thisUI.Find("window/btn_removeAD").gameObject.SetActive(true);
            }
            else
            {
                thisUI.Find("window/btn_view").gameObject.SetActive(true);
                thisUI.Find("window/btn_get").gameObject.SetActive(false);
                thisUI.Find("window/btn_removeAD").gameObject.SetActive(true);
            }

            // A positive AwardLeftTime is appended to the view label, e.g. 45 yields " (45)";
            // otherwise text 162 stands alone.
            if (GameData.Player.AwardLeftTime > 0)
            {
                thisUI.Find("window/btn_view/Text").GetComponent<Text>().text = LanguageBase.GetString(162) + string.Format(" ({0})", GameData.Player.AwardLeftTime);
            }
            else
            {
                thisUI.Find("window/btn_view/Text").GetComponent<Text>().text = LanguageBase.GetString(162);
            }
        }
    }
    #endregion

    void Start()
    {

    }

    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
            return;

        timekeeping += Time.deltaTime;
        // timekeeping is zeroed rather than reduced, so any time past the threshold is dropped.
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            RefreshUI();
        }
    }
}
