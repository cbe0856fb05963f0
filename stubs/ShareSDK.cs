// Stand-in for the ShareSDK Unity plug-in (cn.sharesdk.unity3d): no social network is reached here.
// ShareContent answers at once through shareHandler with Success, as a completed share would.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType { Unknown = 0, Facebook = 10, WeChat = 22, WeChatMoments = 23 }

    public enum ResponseState { Begin = 0, Success = 1, Fail = 2, Cancel = 3 }

    public class ContentType
    {
        public const int Webpage = 4;
    }

    public class ShareContent
    {
        public Hashtable content = new Hashtable();

        public void SetTitle(string title) { content["title"] = title; }
        public void SetImageUrl(string url) { content["imageUrl"] = url; }
        public void SetUrl(string url) { content["url"] = url; }
        public void SetShareType(int type) { content["type"] = type; }
    }

    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        public EventHandler authHandler;
        public EventHandler shareHandler;
        public EventHandler showUserHandler;
        int reqID;

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            reqID++;
            if (shareHandler != null) shareHandler(reqID, ResponseState.Success, platform, content.content);
            return reqID;
        }
    }
}
