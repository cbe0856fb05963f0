/*
 * Plays a scripted chat. Each Continue call shows the next left-side message two seconds later,
 * and each Reply reveals the matching right-side message and schedules the next left one. After
 * three replies, the next Reply closes the window and opens world map 0.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_Start : MonoBehaviour
{
    public Transform thisUI, Game;
    /// <summary>
    /// Number of replies so far, which picks "child (index)" under both chat sides.
    /// </summary>
    int index = 0;
    int indexMax = 3;
    /// <summary>
    /// True while a left message waits for a reply. Update copies it onto the tip object.
    /// </summary>
    bool showTip = false;

    public void OpenWindow()
    {
        index = 0;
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
        
    }
    
    public void DealWithData()
    {
        foreach (Transform left in thisUI.Find("window/chat_left"))
        {
            left.gameObject.SetActive(false);            
        }
        foreach (Transform right in thisUI.Find("window/chat_right"))
        {
            right.gameObject.SetActive(false);                        
        }
    }
    
    public void Reply()
    {
        showTip = false;
        if (index >= indexMax)
        {
            CloseWindow();
            Game.GetComponent<GameLogic>().OpenWorldMap(0);
        }
        else
        {
            thisUI.Find("window/chat_right/child (" + index + ")").gameObject.SetActive(true);
            // Continue runs before index is increased, but NewChat fires two seconds later and
            // reads the new value. So reply 0 shows right "child (0)" and then left "child (1)",
            // which means chat_left needs children up to "child (3)".
            Continue();
            index += 1;
        }
    }

    private void NewChat()
    {
        thisUI.Find("window/chat_left/child (" + index + ")").gameObject.SetActive(true);
        showTip = true;
    }
        
    public void Continue()
    {
        Invoke("NewChat", 2.0f);
    }
    
    void Start()
    {
        // The first left message appears two seconds after the component starts.
        Continue();
    }
    
    void Update()
    {
        if (!thisUI.gameObject.activeSelf)
            return;
            
        // SetActive is called only when the tip's state differs from showTip, not on every frame.
        if (thisUI.Find("window/tip").gameObject.activeSelf != showTip)
        {
            thisUI.Find("window/tip").gameObject.SetActive(showTip);        
        }
    }
}
