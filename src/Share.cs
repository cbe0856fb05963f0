/*
 * Shares a webpage link through ShareSDK. Start takes the ShareSDK component on the same object
 * and registers the three result callbacks. ShareGame turns a platform string into a PlatformType,
 * fills webpage content for it and sends it. The share callback then reports the outcome with a
 * localized system message.
 */
using UnityEngine;
using System.Collections;
using cn.sharesdk.unity3d;

public class Share : MonoBehaviour
{
    public ShareSDK ssdk;
    public PlatformType platformType;
    ShareContent content;

    void Start()
    {
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        ssdk.shareHandler = ShareResultHandler;
        ssdk.authHandler = AuthResultHandler;
        ssdk.showUserHandler = GetUserInfoResultHandler;
    }

    public void ShareGame(string platform)
    {
        // A string matching none of the three keeps the previous platformType, which starts as the
        // component's set value, so that platform is shared again.
        if (platform == "weixin") platformType = PlatformType.WeChat;
        if (platform == "weixinMoments") platformType = PlatformType.WeChatMoments;
        if (platform == "facebook") platformType = PlatformType.Facebook;

        content = new ShareContent();

        if (platformType == PlatformType.WeChat)
        {
            content.SetTitle(LanguageBase.GetString(541));
            content.SetImageUrl("http://images.example/share/cover.jpg");
            content.SetUrl("http://studio.example/home");
            content.SetShareType(ContentType.Webpage);
        }

        if (platformType == PlatformType.WeChatMoments)
        {
            content.SetTitle(LanguageBase.GetString(541));
            content.SetImageUrl("http://images.example/share/cover.jpg");
            content.SetUrl("http://studio.example/home");
            content.SetShareType(ContentType.Webpage);
        }

        // Facebook content gets no title, while the two WeChat branches set the same title, image
        // and link.
        if (platformType == PlatformType.Facebook)
        {
            content.SetImageUrl("https://images.example/share/banner.jpg");
            content.SetUrl("https://studio.example/page/");
            content.SetShareType(ContentType.Webpage);
        }

        ssdk.ShareContent(platformType, content);
    }

    void AuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {

        }

        else if (state == ResponseState.Fail)
        {
        }

        else if (state == ResponseState.Cancel)
        {
        }
    }

    void GetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {

        }

        else if (state == ResponseState.Fail)
        {
        }

        else if (state == ResponseState.Cancel)
        {

        }
    }

    void ShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // Only success counts as a finished share through GameLogic.FinishShare; each outcome
        // shows its own localized message.
        if (state == ResponseState.Success)
        {
            GameLogic.FinishShare();
            string tip = LanguageBase.GetString(542);
            GameLogic.SystemMsg(tip);
        }
        else if (state == ResponseState.Fail)
        {
            string tip = LanguageBase.GetString(543);
            GameLogic.SystemMsg(tip);
        }
        else if (state == ResponseState.Cancel)
        {
            string tip = LanguageBase.GetString(544);
            GameLogic.SystemMsg(tip);
        }
    }


    void Update()
    {
    }
}
