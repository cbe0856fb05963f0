/*
 * Makes a 2D sprite clickable. Pressing dims it to half alpha, and releasing restores it and runs
 * the window or action chosen by index. Update records whether the latest press began over a UI
 * element, and both effects return early in that case, so taps on UI above the sprite do nothing
 * to it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Touch2D : MonoBehaviour {
    public int index;
    public Transform Game;
    bool clickedUI;

    void OnMouseDown()
    {
        // The effect runs after a delay, by which time Update has recorded clickedUI for this
        // press.
        Invoke("MouseDownEffect", 0.1f);
    }

    void MouseDownEffect()
    {
        if (clickedUI) return;
        Color color = gameObject.GetComponent<SpriteRenderer>().color;
        gameObject.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 0.5f);
    }

    void OnMouseUp()
    {
        Invoke("MouseUpEffect", 0.15f);
    }

    void MouseUpEffect()
    {
        if (clickedUI) return;
            
        Color color = gameObject.GetComponent<SpriteRenderer>().color;
        gameObject.GetComponent<SpriteRenderer>().color = new Color(color.r, color.g, color.b, 1f);
        if (index == -1) return;        
        // The index picks the target. 1000 and up opens NPC details for index minus 1000, so 1003
        // opens 3. 900 to 902 act on labs 0 to 2, 899 opens the company window and closes guide
        // step 0, and 101 and 102 both open the technology window.
        if (index >= 1000)
        {
            GameObject.Find("Game").GetComponent<UI_NpcDetail>().OpenWindow2(index - 1000);
        }
        else if (index == 900)
        {
            Rubbish(0);
        }
        else if (index == 901)
        {
            Rubbish(1);
        }
        else if (index == 902)
        {
            Rubbish(2);
        }
        else if (index == 899)
        {
            Game.GetComponent<UI_MyCompany>().OpenWindow();
            GuideTip.CloseGuideTip(0);
        }
        else if (index == 101)
        {
            GameObject.Find("Game").GetComponent<UI_Technology>().OpenWindow2(0);
        }
        else if (index == 102)
        {
            GameObject.Find("Game").GetComponent<UI_Technology>().OpenWindow2(0);
        }
    }

    void Rubbish(int labId)
    {
        // Below the first ashcan threshold no animation plays and a message is shown instead.
        if (GameData.Lab.Ashcan[labId] < GameDefine.LabAshcan[0])
        {
            GameLogic.SystemMsg(LanguageBase.GetString(494));
            return;
        }
        GuideTip.CloseGuideTip(9);
        Game.GetComponent<GameLogic>().PlayRubbishAni(labId);
    }

    // Update is called once per frame
    void Update () {        
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)) {
            bool overUI = Input.touchCount > 0
                ? EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId)
                : EventSystem.current.IsPointerOverGameObject();
            if (overUI) {
				clickedUI = true;
			}
			else {
				clickedUI = false;
			}
		}
    }
}
