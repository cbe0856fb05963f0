using UnityEngine;
using UnityEngine.UI;

public class Language : MonoBehaviour
{
    public int uiString_id;

    void UpdateString()
    {
        // Set once in Start, so a later language change does not refresh this text.
        gameObject.GetComponent<Text>().text = LanguageBase.GetString(uiString_id);
    }

	// Use this for initialization
	void Start()
    {
        UpdateString();        

    }

    // Update is called once per frame
    void Update()
    {

    }
}
