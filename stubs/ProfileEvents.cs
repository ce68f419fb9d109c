// Stand-in for the social login and share service that the scripts reach as "ProfileEvents", a sign-in service that is
// not rebuilt: login and share count as done and it calls back Give5Continues on "GameController".
using UnityEngine;

public class ProfileEvents : MonoBehaviour
{
    public void FBLogin()
    {
        System.Console.WriteLine("profile: FBLogin shared");
        GameObject.Find("GameController").SendMessage("Give5Continues");
    }
}
