// The start: a console program doing the engine's part. It builds the scenes (Scenes.cs), loads scene 0 and reads
// commands, one a line (README.md lists them); what the scripts and the stand-ins print goes to standard output.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static void Main() => Run(Console.In);

    /// <summary>
    /// Begin resets everything before the first line is read, so the same input always gives the
    /// same run; the loop ends at end of input.
    /// </summary>
    public static void Run(TextReader input)
    {
        Begin();
        for (string line; (line = input.ReadLine()) != null;)
            Command(line);
    }

    /// <summary>Each run starts fresh: no objects, empty PlayerPrefs; scene 0 is loaded and one frame runs.</summary>
    public static void Begin()
    {
        Engine.Reset();
        Engine.scenes = Scenes.All;
        Engine.Load(0);
        Engine.Frame();
    }

    /// <summary>Carries out one line; each act is followed by a frame.</summary>
    public static void Command(string line)
    {
        // Runs of spaces collapse into one break. Name joins the words from index from, leaving
        // the last ones off, so object names may hold spaces: for "put Leaderboard Button 1 2",
        // Name(1, 2) skips "put", takes 5 - 1 - 2 = 2 words and gives "Leaderboard Button".
        var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string Name(int from, int last = 0) => string.Join(" ", w.Skip(from).Take(w.Length - from - last));
        // Invariant culture keeps "0.5" a half whatever the machine's locale; a malformed number
        // raises FormatException, which the catch below reports.
        float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
        if (w.Length == 0)
            return;
        try
        {
            switch (w[0])
            {
                case "press":
                    // The pointer stays held, in world units, until a release line, so every later
                    // frame sees it pressed.
                    Input.pointer = new Vector3(Number(w[1]), Number(w[2]), 0);
                    break;
                case "release":
                    Input.pointer = null;
                    break;
                case "click":
                    // A tap reaches OnMouseDown only through an enabled collider.
                    var tapped = Active(Name(1));
                    if (!tapped.GetComponents<Collider2D>().Any(c => c.enabled))
                        throw new ArgumentException(tapped.name + " has no enabled collider");
                    tapped.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
                    break;
                case "button":
                    // The last word names the message and the words between name the object.
                    Active(Name(1, 1)).SendMessage(w[w.Length - 1]);
                    break;
                case "touch":
                    // With one name the other party is Player, so "touch Key1" has Key1 meet the
                    // player.
                    Touch(Active(w[1]), Active(w.Length > 2 ? w[2] : "Player"));
                    break;
                case "put":
                    var moved = Active(Name(1, 2));
                    moved.transform.position = new Vector3(Number(w[w.Length - 2]), Number(w[w.Length - 1]), 0);
                    // Velocity is cleared so a moved body does not keep the speed it had before
                    // the move.
                    var body = moved.GetComponent<Rigidbody2D>();
                    if (body != null)
                        body.velocity = Vector2.zero;
                    break;
                case "wait":
                    // Seconds become frames at 60 a second, rounded: "wait 0.5" runs 30 frames,
                    // and zero or a negative time runs none. It returns, so no extra frame
                    // follows.
                    for (int i = (int)Math.Round(Number(w[1]) * 60); i > 0; i--)
                        Engine.Frame();
                    return;
                case "show":
                    // Inactive objects can be shown too; sorting on !activeInHierarchy puts active
                    // ones first (false sorts before true) when names repeat.
                    Show(Engine.objects.Where(g => g.name == Name(1)).OrderBy(g => !g.activeInHierarchy).FirstOrDefault()
                        ?? throw new ArgumentException("no object " + Name(1)));
                    return;
                case "prefs":
                    foreach (var p in PlayerPrefs.values)
                        Console.WriteLine(p.Key + "=" + Format(p.Value));
                    return;
                default:
                    throw new ArgumentException("unknown command " + w[0]);
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("error: " + e.Message);
            return;
        }
        // Reached only by acts that change the game; wait, show and prefs return above.
        Engine.Frame();
    }

    static GameObject Active(string name) => GameObject.Find(name) ?? throw new ArgumentException("no active object " + name);

    /// <summary>Two bodies meet: trigger messages both ways when either collider is a trigger, else collision messages.</summary>
    static void Touch(GameObject a, GameObject b)
    {
        // Only the first enabled collider on each object takes part.
        var ca = a.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
        var cb = b.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
        if (ca == null || cb == null)
            throw new ArgumentException(a.name + " and " + b.name + " can't meet: a collider is off");
        // Trigger messages go out as Enter then Stay, each to both sides before the next, and each
        // side receives the other's collider; collisions send Enter only, with a Collision2D
        // naming the other object.
        if (ca.isTrigger || cb.isTrigger)
            foreach (var message in new[] { "OnTriggerEnter2D", "OnTriggerStay2D" })
            {
                Send(a, message, cb);
                Send(b, message, ca);
            }
        else
        {
            Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
            Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
        }
    }

    static void Send(GameObject g, string message, object arg)
    {
        // An object turned off by an earlier message in the same touch gets none of the later
        // ones.
        if (g.activeInHierarchy)
            g.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
    }

    static void Show(GameObject g)
    {
        Console.WriteLine(g.name + " active=" + g.activeInHierarchy + " position=" + g.transform.position + " scale=" + g.transform.localScale + " tag=" + g.tag);
        // Skip(1) leaves out the Transform, which Copy also treats as the first component; every
        // other component lists its public instance fields.
        foreach (var c in g.GetComponents<Component>().Skip(1))
            Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => " " + f.Name + "=" + Format(f.GetValue(c)))));
    }

    /// <summary>
    /// Links print as object names, a component as its GameObject's; floats use at most three
    /// decimals, so 0.16666 prints 0.167. The string case comes before IEnumerable, since a string
    /// is enumerable and would otherwise print as a list of chars.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        UnityEngine.Object o => o == null ? "null" : o is Component c ? c.gameObject.name : o.name,
        float f => f.ToString("0.###", CultureInfo.InvariantCulture),
        string s => "\"" + s.Replace("\n", "\\n") + "\"",
        IEnumerable items => "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]",
        _ => value.ToString(),
    };
}
