/*
 * Opens the settings window with its music, sound and auto-save toggles set from the stored states
 * on each open.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Setting : MonoBehaviour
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
        // Assigning isOn fires the toggle's onValueChanged when the value actually changes, so any
        // listener runs with the loaded state.
        thisUI.Find("window/tog_music").GetComponent<Toggle>().isOn = GameLogic.IsMusicOn();        
        thisUI.Find("window/tog_sound").GetComponent<Toggle>().isOn = GameLogic.IsSoundOn();
        thisUI.Find("window/tog_autosave").GetComponent<Toggle>().isOn = GameLogic.IsAutoSaveOn();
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
