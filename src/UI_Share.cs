/*
 * Shows the share window with a tip that states the share reward. The tip is hidden when no awards
 * are left; otherwise its marker shows whether today's award has been taken.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Share : MonoBehaviour
{
    public Transform thisUI;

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
        // Format argument 0 is the number of awards and argument 1 is the gems per award.
        thisUI.Find("window/tip").GetComponent<Text>().text = string.Format(LanguageBase.GetString(377), GameDefine.shareAwardTimes, GameDefine.shareAwardGem);
        // With zero or fewer awards left, the whole tip is hidden, including its state marker.
        if (GameData.Player.ShareAwardLeft <= 0)
        {
            thisUI.Find("window/tip").gameObject.SetActive(false);        
        }
        else
        {
            if (GameLogic.GotShareAwardToday())
                thisUI.Find("window/tip/state").gameObject.SetActive(true);
            else
                thisUI.Find("window/tip/state").gameObject.SetActive(false);        
        }
    }
           
    public void DealWithData()
    {
        
    }
    
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }
}
