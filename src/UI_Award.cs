/*
 * Drives the reward window: opening mutes the BackgroundMusic audio source and refreshes, closing
 * restores music through GameLogic.MusicInit and hides the choice panel. RefreshUI picks which
 * buttons and texts show, and Update reruns it every GameDefine.perWorldTime seconds while the
 * window is open, keeping the GameData.Player.AwardLeftTime countdown current.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UI_Award : MonoBehaviour
{
    public Transform thisUI;
    /// <summary>
    /// Seconds since the last periodic refresh; it is not reset when the window opens, so the first
    /// refresh may come early.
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
        // With ads removed, the countdown text replaces both buttons, and only when AwardLeftTime
        // reaches 0 or less is the countdown swapped for the get button.
        if (GameLogic.IsADRemoved())
        {
            thisUI.Find("window/btn_view").gameObject.SetActive(false);
            thisUI.Find("window/btn_get").gameObject.SetActive(false);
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
            // With ads on, a value of 1 in viewAD_Award swaps the view button for the get button.
            if (GameLogic.viewAD_Award == 1)
            {
                thisUI.Find("window/btn_view").gameObject.SetActive(false);
                thisUI.Find("window/btn_get").gameObject.SetActive(true);
            }
            else
            {
                thisUI.Find("window/btn_view").gameObject.SetActive(true);
                thisUI.Find("window/btn_get").gameObject.SetActive(false);
            }

            if (GameData.Player.AwardLeftTime > 0)
            {
                // The label gets the remaining time in parentheses, e.g. " (30)" after text 162,
                // until it reaches zero.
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
        if (timekeeping >= GameDefine.perWorldTime)
        {
            timekeeping = 0;
            RefreshUI();
        }
    }
}
