/*
 * Runs a step-by-step guide. Every 0.5 seconds Update re-activates the UI object whose path
 * GameConfig.Guide.Path holds for the player's GuideTipIndex. CloseGuideTip is called from other
 * scripts; it hides that object and moves the index on, and the next step then appears on the
 * following tick. All of this stops once the index passes GameDefine.MaxGuideTipNum.
 */
using UnityEngine;

public class GuideTip : MonoBehaviour {
    float timekeeping;

    void ShowGuideTip()
    {
        if (!GameLogic.GameUI.Find(GameConfig.Guide.Path[GameData.Player.GuideTipIndex]).gameObject.activeSelf)
        {
            GameLogic.GameUI.Find(GameConfig.Guide.Path[GameData.Player.GuideTipIndex]).gameObject.SetActive(true);
        }        
    }

    public static void CloseGuideTip(int index)
    {
        if (GameData.Player.GuideTipIndex > GameDefine.MaxGuideTipNum) return;
        // -99 jumps instead of advancing: the index becomes StartId of the current step, and that
        // step is shown at once.
        if (index == -99)
        {
            GameLogic.GameUI.Find(GameConfig.Guide.Path[GameData.Player.GuideTipIndex]).gameObject.SetActive(false);
            GameData.Player.GuideTipIndex = GameConfig.Guide.StartId[GameData.Player.GuideTipIndex];
            GameLogic.GameUI.Find(GameConfig.Guide.Path[GameData.Player.GuideTipIndex]).gameObject.SetActive(true);
            return;
        }
        // An index other than the current step is ignored, so Touch2D passing 0 or 9 only advances
        // the guide while that step is active.
        if (index == GameData.Player.GuideTipIndex)
        {
            GameLogic.GameUI.Find(GameConfig.Guide.Path[GameData.Player.GuideTipIndex]).gameObject.SetActive(false);
            if (GameData.Player.GuideTipIndex == GameDefine.GuideIndex_03)
            {
                GameLogic.SystemTip(LanguageBase.GetString(513));
                GameObject.Find("Game").GetComponent<GameLogic>().NpcMovetoLab_CameraMove(0,2f);
            }
            GameData.Player.GuideTipIndex++;
        }        
    }

	// Use this for initialization
	void Start () {	    

    }
	
	// Update is called once per frame
	void Update () {
        if (GameData.Player.GuideTipIndex > GameDefine.MaxGuideTipNum) return;
        timekeeping += Time.deltaTime;
        if (timekeeping >= 0.5f)
        {
            timekeeping = 0;
            ShowGuideTip();
        }        
    }
}
