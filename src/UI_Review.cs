/*
 * Shows the review-reward window with the award gem count, and picks which button is visible from
 * whether the player has reviewed and whether the reward was claimed.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Review : MonoBehaviour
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
        thisUI.Find("window/txt/num").GetComponent<Text>().text = GameDefine.reviewAwardGem.ToString();
        // Both buttons are reset on each load, so the window starts in the not-reviewed state
        // before the checks below.
        thisUI.Find("window/btn_review").gameObject.SetActive(true);
        thisUI.Find("window/btn_getaward").gameObject.SetActive(false);
        // There are three outcomes. Not reviewed keeps the review button. Reviewed and unclaimed
        // swaps in the award button. Reviewed and claimed hides the award text and leaves the
        // review button showing.
        if (GameLogic.IsPlayerReview())
        {
            if (!GameLogic.IsPlayerGetReviewAward())
            {
                thisUI.Find("window/btn_review").gameObject.SetActive(false);
                thisUI.Find("window/btn_getaward").gameObject.SetActive(true);            
            }
            else
            {
                thisUI.Find("window/txt").gameObject.SetActive(false);            
            }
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
