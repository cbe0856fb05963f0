using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Language picker listing three language names as selectable rows.
/// </summary>
public class UI_Language : MonoBehaviour
{
    public Transform thisUI;
    /// <summary>
    /// Names are fetched once, when the component is created, in the language active at that
    /// moment.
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
        Transform goalobj = thisUI.Find("window/scroll/grid");
        for (int k = 0; k < LanguageNames.Length; k++)
        {             
            Transform obj = Instantiate(goalobj.Find("child"));
            obj.SetParent(goalobj, false);
            // Row ID k is the index into LanguageNames; the template keeps ID -99.
            obj.GetComponent<OptionData>().ID = k;
            obj.gameObject.SetActive(true);

            obj.Find("name").GetComponent<Text>().text = LanguageNames[k];
        }
    }

    /// <summary>
    /// Destroys every cloned row but the -99 template, so reopening does not duplicate entries.
    /// </summary>
    public void DealWithData()
    {
        Transform goalobj = thisUI.Find("window/scroll/grid");
        foreach (Transform child in goalobj)
        {
            int id = child.GetComponent<OptionData>().ID;
            if (id != -99)
            {
                Destroy(child.gameObject);
            }
        }
    }
}
