// Stand-in for the Chartboost ad service (ChartboostSDK): no ads are served here, so a rewarded
// video that is asked for is never shown and grants no reward.
using System;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        public static void ShowRewardedVideo()
        {
            Console.WriteLine("Ad service: rewarded video asked for; no ad is available, no reward");
        }
    }
}
