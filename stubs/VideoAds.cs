// Stand-in for the rewarded-video ad service that the scripts reach as "AppLovinObject", an ad service that is not
// rebuilt: the video counts as watched and it calls back GiveVideoContinues on "GameController".
using UnityEngine;

public class VideoAds : MonoBehaviour
{
    public void ShowRewardVideo()
    {
        System.Console.WriteLine("ads: ShowRewardVideo watched");
        GameObject.Find("GameController").SendMessage("GiveVideoContinues");
    }
}
