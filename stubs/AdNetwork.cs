// Stand-in for the rewarded-video ad network: no ad is fetched or shown here. Show reports the
// video watched at once, as a player who watches it to the end would.
using System;

namespace AdNetwork
{
    public static class RewardedVideo
    {
        public static void Show(Action<bool> onFinished)
        {
            Console.WriteLine("[ad network] rewarded video shown and watched");
            onFinished(true);
        }
    }
}
