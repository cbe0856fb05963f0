/*
 * Lists the language names as selectable rows. LoadData clones the grid's template row once per
 * entry in LanguageNames, with OptionData.ID set to the entry's index. CloseWindow destroys every
 * row whose ID is not -99.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Language : MonoBehaviour
{
    public Transform thisUI;
    /// <summary>
    /// Filled when the component is constructed, so the names come from whatever LanguageBase
    /// returns at that moment, and this code never refreshes them.
    /// </summary>
    string[] LanguageNames = new string[] { LanguageBase.GetString(186), LanguageBase.GetString(187), LanguageBase.GetString(188) };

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
        Transform grid = thisUI.Find("window/scroll/grid");
        for (int k = 0; k < LanguageNames.Length; k++)
        {             
            Transform child = Instantiate(grid.Find("child"));
            child.SetParent(grid, false);
            child.GetComponent<OptionData>().ID = k;
            child.gameObject.SetActive(true);

            child.Find("name").GetComponent<Text>().text = LanguageNames[k];
        }
    }

    public void DealWithData()
    {
        Transform grid = thisUI.Find("window/scroll/grid");
        foreach (Transform child in grid)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
