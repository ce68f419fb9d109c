// Stand-in for the analytics service that the scripts reach as "AnalyticsObject": it keeps the values it is given
// and prints each event with them.
using UnityEngine;

public class Analytics : MonoBehaviour
{
    public string killedBy;
    public int level;
    public bool random;

    public void setKilledBy(string name) => killedBy = name;
    public void setLevel(int level) => this.level = level;
    public void setRandomOrNot(bool random) => this.random = random;

    public void RecordDeath() => Event("RecordDeath killedBy=" + killedBy);
    public void FacebookShare() => Event("FacebookShare");
    public void WatchedVideo() => Event("WatchedVideo");

    void Event(string what) => System.Console.WriteLine("analytics: " + what + " level=" + level + " random=" + random);
}
