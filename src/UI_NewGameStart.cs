using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// New game start window; loading and cleanup do nothing.
/// </summary>
public class UI_NewGameStart : MonoBehaviour
{
    public Transform thisUI;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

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

    }

    public void DealWithData()
    {

    }
}
