/*
 * Plays the level-by-level game through scripted input. Each test starts from the menu's play
 * button, and each round of both keys and the door moves the player one level on. Along the way
 * the tests check achievements and the completion flag, the tutorial, the chick scene on level 51,
 * and the end scene's fireworks before the menu returns with the badge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class NormalGameTests
{
    /// <summary>
    /// Starts the normal game from the menu and waits long enough for its scene to load.
    /// </summary>
    static readonly string[] Normal = { "button PlayButton Tests", "wait 0.3" };

    /// <summary>
    /// One round per level: both keys, then the door. For example, Doors(2) yields six lines and
    /// moves the player two levels on.
    /// </summary>
    static string[] Doors(int count) => Enumerable.Repeat(new[] { "touch Key1", "touch Key2", "touch Door" }, count).SelectMany(x => x).ToArray();

    static Transform Player => Obj("Player").transform;

    [Fact]
    public void Level1StartButtonLoadsTheNormalGameAndTheBadgeWaitsForTheWin()
    {
        // A second press gives no second click. The badge stays off until the normal game has been
        // won, as the last test shows.
        var o = Run("button PlayButton Tests", "button PlayButton Tests", "wait 0.2");
        Assert.Single(Regex.Matches(o, "sound click"));
        Assert.False(Get<Image>("Badge").enabled);
        Assert.Single(Regex.Matches(More("wait 0.1"), "load scene 1 NormalGame"));
        Assert.False(Get<GameControllerScript>("GameController").random);
    }

    [Fact]
    public void DoorsLeadThroughTheLevelsUnlockingAchievementsToTheEndScene()
    {
        Run(Normal.Concat(new[] { "touch Key1", "touch Key2" }).ToArray());
        // A downward speed is set before the door so the test can see the door zero vertical
        // motion and lock the Y joystick.
        Get<Rigidbody2D>("Player").velocity = new Vector2(0, -2);
        More("touch Door");
        Assert.False(Obj("Level1").activeSelf);
        Assert.True(Obj("Level2").activeSelf);
        Assert.Equal(0, Get<Rigidbody2D>("Player").velocity.y);
        Assert.False(Get<CNJoystick>("CNJoystick.Y").usable);

        // From level 2, 49 more rounds reach level 51. Achievements 1 to 5 unlock in that order on
        // the way, and the completion flag is saved as 1.
        var o = More(Doors(49));
        Assert.Equal(new[] { "1", "2", "3", "4", "5" }, Regex.Matches(o, @"PresetLeaderboards: UnlockAchievement (\d)").Select(m => m.Groups[1].Value));
        Assert.True(Obj("Level51").activeSelf && !Obj("Level50").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("normalCompleted"));
        // On level 51 the player is first put at x 6, and one more round then loads end scene 3.
        Assert.Contains("load scene 3 EndGame", More(new[] { "put Player 6 0" }.Concat(Doors(1)).ToArray()));
    }

    [Fact]
    public void TheTutorialHidesOnceTheBestPassesTheLevel()
    {
        Run(Normal);
        Assert.True(Obj("Tutorial").activeSelf);
        // Reaching level 2 and dying there reports a preset best of 2. After a restart, level 1
        // shows again without the tutorial.
        var o = More(Doors(1).Concat(new[] { "touch Spike2", "wait 1.5", "button Restart Tests", "wait 0.3" }).ToArray());
        Assert.Contains("PresetLeaderboards: HighScore preset 2", o);
        Assert.True(Obj("Level1").activeSelf);
        Assert.False(Obj("Tutorial").activeSelf);
    }

    [Fact]
    public void TheChickPlaysItsSceneOnLevel51()
    {
        // Fifty rounds reach level 51. There the music is off, the score is hidden, and the player
        // is parked kinematic at (-10, -10).
        Run(Normal.Concat(Doors(50)).ToArray());
        Assert.False(Get<AudioSource>("Music").enabled || Obj("Score").activeSelf);
        Assert.Equal((new Vector3(-10, -10, 0), true), (Player.position, Get<Rigidbody2D>("Player").isKinematic));

        var chick = Obj("Chick");
        var c = chick.GetComponent<Chick_Script>();
        var bubbles = new List<int>();
        var hops = new List<float>();
        bool under = false;
        // Steps half a second at a time, for at most 60 seconds or until the chick is gone. It
        // records each dialogue bubble the first time it shows and each distinct x position. While
        // the chick is upside down, it records whether its gravity is reversed and its colour
        // white, and hands it Key2. Key1 is handed over once the chick is untagged.
        for (int i = 0; i < 120 && chick.activeSelf; i++)
        {
            More("wait 0.5");
            int bubble = Array.FindIndex(c.dialogue, d => d.activeSelf);
            if (bubble >= 0 && !bubbles.Contains(bubble))
                bubbles.Add(bubble);
            if (!hops.Contains(chick.transform.position.x))
                hops.Add(chick.transform.position.x);
            if (chick.transform.localScale.y == -1)
            {
                under = c.rb2D.gravityScale == -1 && c.sr.color.Equals(Color.white);
                if (Obj("Key2").activeSelf)
                    More("touch Key2 Chick");
            }
            // Untagged, the chick no longer takes keys.
            if (chick.tag == "Untagged" && Obj("Key1").activeSelf)
                More("touch Key1 Chick");
        }
        // All six bubbles show, in order.
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, bubbles);
        // From x -1.57 the chick's next positions are -2.53 and then -3.52, hopping left.
        Assert.Equal(new[] { -1.57f, -2.53f, -3.52f }, hops.SkipWhile(x => x != -1.57f).Take(3));
        Assert.True(under);
        // At the end the chick is upright again with gravity 1, and both it and its cage are
        // hidden. The player is released at (5, 2.2), one key is needed, and Key1 is back.
        Assert.Equal((1f, 1f, "Untagged"), (chick.transform.localScale.y, c.rb2D.gravityScale, chick.tag));
        Assert.False(chick.activeSelf || c.cage.activeSelf);
        Assert.Equal((new Vector3(5, 2.2f, 0), false), (Player.position, Get<Rigidbody2D>("Player").isKinematic));
        Assert.Equal(1, Get<GameControllerScript>("GameController").keysNeeded);
        Assert.True(Obj("Key1").activeSelf);
        // Four phase effects are left, white below y 0 and black above it.
        var effects = Engine.objects.Where(g => g.name == "PhaseEffect(Clone)").ToList();
        Assert.Equal(4, effects.Count);
        Assert.All(effects, e => Assert.Equal(e.transform.position.y < 0 ? Color.white : Color.black, e.GetComponent<ParticleSystem>().startColor));
    }

    [Fact]
    public void TheEndSceneShowsFireworksThenTheMenuWithTheBadge()
    {
        // Plays the whole normal game through to end scene 3.
        Run(Normal.Concat(Doors(50)).Concat(new[] { "put Player 6 0" }).Concat(Doors(1)).Append("wait 0.1").ToArray());
        Assert.Equal(3, Application.loadedLevel);
        var fireworks = Get<ParticleSoundScript>("Fireworks");
        // Two firework sounds play at full volume within 2.6 seconds. Over the next 2 seconds the
        // fireworks move and change colour, while the music stays off.
        Assert.Equal(2, Regex.Matches(More("wait 2.6"), @"sound firework\d volume 1").Count);
        var (place, colour) = (fireworks.transform.position, fireworks.particle.startColor);
        More("wait 2");
        Assert.NotEqual(place, fireworks.transform.position);
        Assert.NotEqual(colour, fireworks.particle.startColor);
        Assert.False(Get<AudioSource>("Music").enabled);

        // After 55.5 more seconds the menu loads with the music on and the badge now showing.
        Assert.Contains("load scene 0 Menu", More("wait 55.5"));
        Assert.True(Get<AudioSource>("Music").enabled);
        Assert.True(Get<Image>("Badge").enabled);
    }
}
