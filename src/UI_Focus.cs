/*
 * Redeems a one-time code for gems, pausing world time while the window is open.
 */
using UnityEngine;
using UnityEngine.UI;
public class UI_Focus : MonoBehaviour
{
    public Transform thisUI;

    #region 打开,关闭UI

    public void OpenWindow()
    {
        LoadData();
        GameLogic.WorldTimePause();
        thisUI.gameObject.SetActive(true);
    }

    public void CloseWindow()
    {
        GameLogic.WorldTimeContinue();
        thisUI.gameObject.SetActive(false);
        DealWithData();
    }

    #endregion


    #region 加载数据,退出处理数据

    public void LoadData()
    {

    }

    public void DealWithData()
    {

    }

    #endregion


    public void GetAward(Text code)
    {
        if (GameData.Player.GetFocusAward == 1){
            GameLogic.SystemMsg("已经兑换过了");
            return;
        }
        // The entered text must exactly equal GameDefine.focusCode. The GetFocusAward flag set
        // below blocks a second redemption.
        if (code.text != GameDefine.focusCode)
        {
            GameLogic.SystemMsg("兑换码错误");
            return;
        }

        GameData.SetGem(GameDefine.focusAwardGem);
        GameData.Player.GetFocusAward = 1;

        GameLogic.CheckShare();

        GameLogic.SystemMsg("兑换成功");

        CloseWindow();
    }




    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
