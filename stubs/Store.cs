// Stand-in for the in-app purchase store that the scripts reach as "IAP_Stuff", a billing service that is not rebuilt:
// a purchase stays pending for a second, while GameControllerScript.MakeIAPClickable(false) holds further presses,
// then the store answers unpaid and adds no lives.
using System.Collections;
using UnityEngine;

public class Store : MonoBehaviour
{
    public void Purchase10() => StartCoroutine(Purchase(10));
    public void Purchase25() => StartCoroutine(Purchase(25));
    public void PleaseWaitOff() => System.Console.WriteLine("store: PleaseWaitOff");

    IEnumerator Purchase(int lives)
    {
        System.Console.WriteLine("store: Purchase" + lives + " pending");
        GameObject.Find("GameController").SendMessage("MakeIAPClickable", false);
        yield return new WaitForSeconds(1);
        System.Console.WriteLine("store: Purchase" + lives + " not paid");
        GameObject.Find("GameController").SendMessage("MakeIAPClickable", true);
    }
}
