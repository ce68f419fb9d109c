/*
 * Plays the random game, each test from a fresh menu run through Play.Random, and checks its rules
 * from scene objects and printed lines. It covers touch and button control, walls, one-way
 * platforms, keys and door, spikes, saws, wrecking balls and spawners. It also covers death,
 * continues, the score and best, the lives store, share and video rewards, restart and menu, the
 * leaderboard buttons, and colours that follow the player's half of the world.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RandomGameTests
{
    static Rigidbody2D Body => Get<Rigidbody2D>("Player");
    static Transform Player => Obj("Player").transform;
    static GameControllerScript Controller => Get<GameControllerScript>("GameController");

    [Fact]
    public void TouchControlMovesFlipsJumpsAndStops()
    {
        // A press at (3, 0.5) gives x speed 5 facing right, and a press at (-3, 0.5) gives -5
        // facing left. A release zeroes the speed.
        Random("press 3 0.5");
        Assert.Equal((5f, 1f), (Body.velocity.x, Player.localScale.x));
        More("press -3 0.5");
        Assert.Equal((-5f, -1f), (Body.velocity.x, Player.localScale.x));
        More("release");
        Assert.Equal(0, Body.velocity.x);
        // After this press and release and one more frame, the player is upside down, with gravity
        // -1 and a white sprite.
        More("press 3 -1", "release", "wait 0.1");
        Assert.Equal((-1f, -1f), (Player.localScale.y, Body.gravityScale));
        Assert.Equal(Color.white, Get<SpriteRenderer>("Player").color);
        // Upside down, this press jumps with speed -4.5 and no x speed.
        More("press 0.1 -3");
        Assert.Equal(new Vector2(0, -4.5f), Body.velocity);
        // In the air a press neither flips nor jumps again.
        More("press 3 1", "release");
        Assert.Equal((-1f, -4.5f), (Player.localScale.y, Body.velocity.y));
    }

    [Fact]
    public void ButtonControlWallsAndOneWayPlatforms()
    {
        // The touch control zeroes x speed each frame while nothing is pressed, so a move shows in facing and running.
        Random("button Player MoveRight");
        Assert.Equal((1f, true), (Player.localScale.x, Get<Animator>("Player").bools["Running"]));
        // While upright, JumpBottom does nothing, so the y speed stays 0.
        More("button Player MoveLeft", "button Player JumpBottom");
        Assert.Equal((-1f, 0f), (Player.localScale.x, Body.velocity.y));
        // Switched to the bottom, JumpTop does nothing either.
        More("button Player SwitchBottom", "button Player JumpTop");
        Assert.Equal((-1f, 0f), (Player.localScale.y, Body.velocity.y));
        // JumpBottom jumps at -4.5, and SwitchTop, pressed in the air, does not flip the player
        // back.
        More("button Player JumpBottom", "button Player SwitchTop");
        Assert.Equal((-1f, -4.5f), (Player.localScale.y, Body.velocity.y));
        // Put at the origin, the player switches to the top and jumps at 4.5.
        More("put Player 0 0", "button Player SwitchTop", "button Player Jump");
        Assert.Equal((1f, 4.5f), (Player.localScale.y, Body.velocity.y));
        // Running left into the left wall from x -7.5 moves the player to x 7 and keeps the speed
        // of -5. The right wall likewise moves the player to x -7.
        More("put Player -7.5 0", "press -9 0.5", "touch LeftWall");
        Assert.Equal((7f, -5f), (Player.position.x, Body.velocity.x));
        More("put Player 7.5 0", "press 9 0.5", "touch RightWall", "release");
        Assert.Equal(-7f, Player.position.x);

        // Both platforms start as triggers. A player above the top platform, at y 1.6, makes it
        // solid, and a player below, at y -1.6, makes the bottom one solid instead.
        var top = Get<BoxCollider2D>("TopPlatform");
        var bottom = Get<BoxCollider2D>("BottomPlatform");
        Assert.True(top.isTrigger && bottom.isTrigger);
        More("put Player -4 1.6");
        Assert.False(top.isTrigger);
        More("put Player -4 -1.6");
        Assert.True(top.isTrigger);
        Assert.False(bottom.isTrigger);
    }

    [Fact]
    public void TwoKeysOpenTheDoorToTheNextLevel()
    {
        // One key hides itself but leaves the door's collider off.
        Random("touch Key1");
        var door = Get<DoorScript>("Door");
        Assert.False(door.col.enabled);
        Assert.False(Obj("Key1").activeSelf);
        // The spawner is turned on by hand so the test can check that the level change clears its
        // saws.
        Obj("Spawner1").SetActive(true);
        More("touch Key2");
        // The second key opens the door, with its sprite, collider and sparkles.
        Assert.Equal("doorOpen", door.sr.sprite.name);
        Assert.True(door.col.enabled && door.sparkles.activeSelf);
        Assert.Single(Obj("SpawnedSaws").transform.Cast<Transform>());
        var before = door.transform.position.x;

        More("button Player SwitchBottom", "touch Door", "wait 0.1");
        // The door leads to level 2, and the score line shows it as the best. The player is back
        // upright at the origin.
        Assert.Equal((2, 0), (Controller.currentLevel, Controller.keysNeeded));
        Assert.Equal("Level: 2      Best: 2", Get<Text>("Score").text);
        Assert.Equal((new Vector3(), 1f), (Player.position, Player.localScale.y));
        // The door moves elsewhere, and its threshold is at least 7.
        Assert.NotEqual(before, door.transform.position.x);
        Assert.True(door.threshold >= 7);
        // After the level change, no spawned saw is left at x 6.
        Assert.DoesNotContain(Obj("SpawnedSaws").transform.Cast<Transform>(), s => s.name == "Saw(Clone)" && s.position.x == 6);
        // Both keys return, Key1 above and Key2 below. Each key is either on the other half from
        // the door or at least 2 away from it in x.
        foreach (var key in new[] { Obj("Key1").transform, Obj("Key2").transform })
        {
            Assert.True(key.gameObject.activeSelf);
            Assert.Equal(key.gameObject.name == "Key1", key.position.y > 0);
            Assert.True(key.localScale.y != door.transform.localScale.y || Mathf.Abs(key.position.x - door.transform.position.x) >= 2);
        }
    }

    [Fact]
    public void SpikesKeepClearOfTheDoorAndPushKeysAway()
    {
        Random();
        var door = Obj("Door").transform;
        Obj("Spike2").SetActive(true);
        // Both spikes are placed on the door's x at heights 0.25 and -0.25. After 0.2 seconds, the
        // spike on the door's half is at least 2 away from it in x.
        More("put Spike1 " + door.position.x + " 0.25", "put Spike2 " + door.position.x + " -0.25", "wait 0.2");
        var spike = Obj(door.localScale.y == 1 ? "Spike1" : "Spike2").transform;
        Assert.True(Mathf.Abs(spike.position.x - door.position.x) >= 2);

        // Keys placed on the spikes' x are pushed at least 1.3 further out than the spikes, so
        // Key1 ends at y 1.55 or more and Key2 at -1.55 or less.
        More("put Key1 " + Obj("Spike1").transform.position.x + " 0.5", "put Key2 " + Obj("Spike2").transform.position.x + " -0.5", "wait 0.2");
        Assert.True(Obj("Key1").transform.position.y >= 0.25f + 1.3f);
        Assert.True(Obj("Key2").transform.position.y <= -0.25f - 1.3f);
    }

    [Fact]
    public void ASpikeKillsThePlayerAndTheButtonsComeAfterwards()
    {
        // Dying upside down at x 2 counts one death and records the play time, the death sound and
        // the analytics line. It also leaves the dead body at (2, 0) upside down.
        var o = Random("put Player 2 0", "button Player SwitchBottom", "touch Spike1");
        Assert.Equal(1, PlayerPrefs.GetInt("timesDied"));
        Assert.True(PlayerPrefs.GetFloat("totalPlayTime") > 0);
        Assert.Contains("sound death volume 1", o);
        Assert.Contains("analytics: RecordDeath killedBy=Spike1 level=1 random=True", o);
        Assert.False(Obj("Player").activeSelf);
        var dead = Obj("DeadPlayer").transform;
        Assert.Equal((new Vector3(2, 0, 0), -1f), (dead.position, dead.localScale.y));
        Assert.False(Obj("Restart").activeSelf);
        // The death buttons appear only after 1.5 seconds.
        More("wait 1.5");
        Assert.True(Obj("Restart").activeSelf && Obj("Continue").activeSelf && Obj("Menu").activeSelf);
    }

    [Fact]
    public void SawsAndWreckingBallsKillToo()
    {
        Random();
        // Turned on, Saw1 settles at height 4 or -4 within 0.3 seconds, with its circle collider
        // off.
        Obj("Saw1").SetActive(true);
        More("wait 0.3");
        var saw = Get<SawbladeScript>("Saw1");
        Assert.Equal(4, Mathf.Abs(saw.transform.position.y));
        Assert.False(saw.circCol.enabled);
        var o = More("touch Saw1", "wait 1.5");
        Assert.Contains("analytics: RecordDeath killedBy=Saw1", o);
        Assert.True(saw.blood.All(b => b.activeSelf) && Obj("Restart").activeSelf);
        // A continue plus 1.5 seconds hides all the blood again.
        More("button GameController ContClick", "wait 1.5");
        Assert.DoesNotContain(saw.blood, b => b.activeSelf);

        Obj("WreckingBall2").SetActive(true);
        // Touched at (1, -2), the second wrecking ball ends at y -4 in white and is recorded as
        // the killer.
        o = More("put WreckingBall2 1 -2", "touch WreckingBall2", "wait 1.5");
        Assert.Equal((-4f, Color.white), (Obj("WreckingBall2").transform.position.y, Get<SpriteRenderer>("WreckingBall2").color));
        Assert.Contains("analytics: RecordDeath killedBy=WreckingBall2", o);
        Assert.True(Obj("Restart").activeSelf);
    }

    [Fact]
    public void ASpawnerSendsSawsThatTakeTheirHalfAndGoPastTheEdge()
    {
        Random();
        // One saw comes within 0.1 seconds of turning the spawner on, and a second comes after one
        // spawn interval.
        Obj("Spawner1").SetActive(true);
        More("wait 0.1");
        var saws = Obj("SpawnedSaws").transform;
        Assert.Single(saws.Cast<Transform>());
        More("wait " + Get<SpawnerScript>("Spawner1").timer);
        Assert.Equal(2, saws.Cast<Transform>().Count());
        More("put Saw(Clone) 3 -2");
        var saw = Get<SawbladeScript>("Saw(Clone)");
        // A saw on the bottom half is white with gravity -1 and particle gravity -0.5. On the top
        // half these become black, 1 and 0.5.
        Assert.Equal((Color.white, -1f, -0.5f), (saw.sr.color, saw.rb2D.gravityScale, saw.pr[0].gravityModifier));
        More("put Saw(Clone) 3 2");
        Assert.Equal((Color.black, 1f, 0.5f), (saw.sr.color, saw.rb2D.gravityScale, saw.pr[0].gravityModifier));
        // A saw that kills and then goes past the edge still lets the death buttons come.
        More("touch Saw(Clone)", "put Saw(Clone) 16 2");
        Assert.Single(saws.Cast<Transform>());
        More("wait 1.5");
        Assert.True(Obj("Restart").activeSelf);
        // KillMe removes the remaining spawned saw.
        More("button Saw(Clone) KillMe");
        Assert.Empty(saws.Cast<Transform>());
    }

    [Fact]
    public void ScoreKeepsTheModesBestAndBannersANewOne()
    {
        var o = Random();
        // A fresh random run shows level 1 as the best, saves it only under the random mode, and
        // shows ten continues.
        Assert.Equal("Level: 1      Best: 1", Get<Text>("Score").text);
        Assert.Equal((1, 0), (PlayerPrefs.GetInt("bestScoreRandom"), PlayerPrefs.GetInt("bestScorePreset")));
        Assert.Equal("x10", Get<Text>("Continues").text);
        // The first death banners a new best and submits 1 to the random board.
        o = More("touch Spike1", "wait 1.6");
        Assert.True(Obj("NewRecord").activeSelf);
        Assert.Contains("RandomLeaderboards: HighScore random 1", o);
        var banner = Get<SpriteRenderer>("NewRecord");
        var shown = banner.enabled;
        More("wait 0.5");
        // The banner's visibility changes within half a second, so it blinks.
        Assert.NotEqual(shown, banner.enabled);
        // After a continue the same level is no new best.
        More("button GameController ContClick", "wait 1.5", "touch Spike1", "wait 1.6");
        Assert.False(Obj("NewRecord").activeSelf);
        // With no lives, the next frame empties the count and turns the continue button into
        // buyLives.
        PlayerPrefs.SetInt("numContinues", 0);
        More("wait 0.1");
        Assert.Equal(("", "buyLives"), (Get<Text>("Continues").text, Get<Image>("Continue").sprite.name));
    }

    [Fact]
    public void AContinueSpendsOneLifeAndRevivesAtTheOrigin()
    {
        Random("put Player 2 0", "button Player SwitchBottom");
        Obj("Spawner1").SetActive(true);
        // Clicking continue twice spends only one life, so 10 becomes 9. The buttons hide, the
        // restart effect shows, spawned saws are cleared and the wrecking balls are turned off.
        More("touch Spike1", "wait 1.5", "button GameController ContClick", "button GameController ContClick");
        Assert.Equal(9, PlayerPrefs.GetInt("numContinues"));
        Assert.False(Obj("Restart").activeSelf || Obj("Continue").activeSelf || Obj("Menu").activeSelf);
        Assert.True(Obj("RestartEffect").activeSelf);
        Assert.Empty(Obj("SpawnedSaws").transform.Cast<Transform>());
        Assert.False(Obj("WreckingBalls").activeSelf);
        // At 0.5 seconds the player is back at the origin, upright, and the dead body is hidden.
        More("wait 0.5");
        Assert.True(Obj("Player").activeSelf);
        Assert.Equal((new Vector3(), 1f), (Player.position, Player.localScale.y));
        Assert.False(Obj("DeadPlayer").activeSelf);
        // At 1.35 seconds the effect ends and the wrecking balls return.
        More("wait 0.85");
        Assert.False(Obj("RestartEffect").activeSelf);
        Assert.True(Obj("WreckingBalls").activeSelf);
    }

    [Fact]
    public void WithNoLivesTheStoreIsOfferedAndAnswersUnpaid()
    {
        Random("touch Spike1");
        PlayerPrefs.SetInt("numContinues", 0);
        // With no lives, continue opens the store. A second purchase is not even printed while the
        // first is pending.
        var o = More("wait 1.5", "button GameController ContClick", "button GameController Purchase10", "button GameController Purchase25");
        Assert.True(Obj("GetMoreLives").activeSelf);
        Assert.Contains("store: Purchase10 pending", o);
        Assert.DoesNotContain("Purchase25", o);
        // Each purchase reports "not paid" after a second, and closing the store prints
        // PleaseWaitOff. The player keeps zero lives and stays dead.
        o = More("wait 1", "button GameController Purchase25", "wait 1", "button GameController CloseMenu");
        Assert.Contains("store: Purchase10 not paid", o);
        Assert.Contains("store: Purchase25 not paid", o);
        Assert.Contains("store: PleaseWaitOff", o);
        Assert.Equal(0, PlayerPrefs.GetInt("numContinues"));
        Assert.False(Obj("GetMoreLives").activeSelf || Obj("Player").activeSelf);
    }

    [Fact]
    public void AShareGivesFiveLivesOnceAndEachVideoThree()
    {
        Random("touch Spike1");
        PlayerPrefs.SetInt("numContinues", 0);
        More("wait 1.5", "button GameController ContClick");
        var text = Get<Text>("FaceBookText");
        Assert.StartsWith("(One Time Only)", text.text);
        // Sharing twice gives 5 lives only once, but both clicks are recorded and the text changes
        // to claimed.
        var o = More("button GameController FaceBookLoginButton", "button GameController FaceBookLoginButton");
        Assert.Equal(5, PlayerPrefs.GetInt("numContinues"));
        Assert.StartsWith("(Already Claimed)", text.text);
        Assert.Equal(2, Regex.Matches(o, "analytics: FacebookShare level=1 random=True").Count);
        Assert.Single(Regex.Matches(o, "sound livesGiven volume 1"));
        Assert.True(Get<Image>("Lives_Given").enabled);
        o = More("button GameController WatchVideoAdButton", "button GameController WatchVideoAdButton", "wait 2");
        Assert.Equal((11, 2), (PlayerPrefs.GetInt("numContinues"), PlayerPrefs.GetInt("timesWatchedVideo")));
        Assert.Contains("analytics: WatchedVideo level=1 random=True", o);
        Assert.False(Get<Image>("Lives_Given").enabled);
    }

    [Fact]
    public void RestartReloadsTheSceneAndMenuGoesBack()
    {
        Random("touch Spike1", "wait 1.5");
        // A double press of restart clicks once and loads nothing within 0.2 seconds. The reload
        // follows within 0.1 more.
        var o = More("button Restart Tests", "button Restart Tests", "wait 0.2");
        Assert.Single(Regex.Matches(o, "sound click"));
        Assert.DoesNotContain("load scene", o);
        Assert.Single(Regex.Matches(More("wait 0.1"), "load scene 2 RandomGame"));
        Assert.True(Obj("Player").activeSelf);
        // The menu button returns to scene 0.
        Assert.Contains("load scene 0 Menu", More("touch Spike1", "wait 1.5", "button Menu MenuClick", "wait 0.3"));
    }

    [Fact]
    public void LeaderboardButtonsShowOnlyWhileDeadAndOpenTheModesBoard()
    {
        Random();
        var board = Get<SpriteRenderer>("Leaderboard Button");
        Assert.False(board.enabled);
        // While the player lives, the board button is hidden and a click on it only prints an
        // error.
        Assert.Contains("error: Leaderboard Button has no enabled collider", More("click Leaderboard Button"));
        // After death, the board and achievements buttons open the random mode's screens, and
        // returning to the menu hides them again.
        var o = More("touch Spike1", "wait 1.5", "click Leaderboard Button", "click Achievements Button");
        Assert.True(board.enabled);
        Assert.Contains("RandomLeaderboards: ShowLeaderboard", o);
        Assert.Contains("RandomLeaderboards: ShowAchievements", o);
        More("button Menu MenuClick", "wait 0.3");
        Assert.False(board.enabled);
    }

    [Fact]
    public void SpritesAndLiveParticlesTakeTheColourOfTheirWorld()
    {
        // A key on the bottom half is white and upside down, and on the top half it is black and
        // upright.
        Random("put Key1 -6 -1");
        Assert.Equal((Color.white, -1f), (Get<SpriteRenderer>("Key1").color, Obj("Key1").transform.localScale.y));
        More("put Key1 -6 1");
        Assert.Equal((Color.black, 1f), (Get<SpriteRenderer>("Key1").color, Obj("Key1").transform.localScale.y));
        More("touch Spike1", "wait 1.5", "button GameController ContClick");
        // The restart effect's first particle is black and its second white.
        var particles = Get<ParticleSystem>("RestartEffect").particles;
        Assert.Equal((Color.black, Color.white), (particles[0].color, particles[1].color));
    }
}
