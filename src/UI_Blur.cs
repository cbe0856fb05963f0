/*
 * Counts open UI panels in GameLogic.OpenUICount, turning on the camera blur and hiding main
 * buttons on enable.
 */
using UnityEngine;

public class UI_Blur : MonoBehaviour
{
    void OnEnable()
    {
        GameLogic.OpenUICount += 1;
        Camera.main.gameObject.GetComponent<BlurScript>().enabled = true;
        GameLogic.ShowMainUIBtns(false);
    }

    void OnDisable()
    {
        GameLogic.OpenUICount -= 1;
        if (GameLogic.OpenUICount <= 0)
        {
            GameLogic.OpenUICount = 0;
            // The short delay and the recheck in DisableBlur keep the blur on if another panel
            // opens within 0.1 s.
            Invoke("DisableBlur", 0.1f);
        }
    }

    void DisableBlur()
    {
        if (GameLogic.OpenUICount <= 0)
        {
            Camera.main.gameObject.GetComponent<BlurScript>().enabled = false;
            GameLogic.ShowMainUIBtns(true);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
