// The start's scenes: the objects, names, tags and inspector links the scripts need, built as the editor would have
// saved them. Art is a blank placeholder: sprites and clips are names only.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The index in this array is the scene number Load takes: 0 Menu, 1 NormalGame, 2 RandomGame,
    /// 3 EndGame. Each action only builds objects; Load awakens them after it returns.
    /// </summary>
    public static (string, Action)[] All => new (string, Action)[] { ("Menu", Menu), ("NormalGame", NormalGame), ("RandomGame", RandomGame), ("EndGame", EndGame) };

    /// <summary>
    /// Layer of the floor and platforms; the player's mask 1 &lt;&lt; 8 = 256 selects only this
    /// layer.
    /// </summary>
    const int Ground = 8;
    /// <summary>
    /// Set by GamePart and read by the builders after it: Spike reads player.transform, and
    /// RandomGame and NormalGame read controller, so GamePart must run first in scenes 1 and 2.
    /// </summary>
    static GameControllerScript controller;
    static GameObject player;

    /// <summary>
    /// The parent is set before the position, so x and y are local to it; SetActive comes last,
    /// after the object is placed.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Only a vertical offset is used: a box of height 1 with offsetY 0.5 spans from the object's y
    /// to y + 1, so the object stands on its origin.
    /// </summary>
    static BoxCollider2D Box(GameObject g, float width, float height, bool trigger = false, float offsetY = 0)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.offset = new Vector2(0, offsetY);
        return box;
    }

    /// <summary>
    /// Each call makes a new named object with no content.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };

    /// <summary>Scene 0: the kept music and leaderboard objects, the sound toggles and the two start buttons.</summary>
    static void Menu()
    {
        Obj("Main Camera").AddComponent<Camera>();
        var music = Obj("Music");
        // MusicLoopScript gets the AudioSource on its own object.
        music.AddComponent<MusicLoopScript>().audsrc = music.AddComponent<AudioSource>();
        var boards = Obj("LeaderBoards");
        boards.AddComponent<LeaderboardInitializeScript>();
        var random = Obj("RandomLeaderboards", parent: boards);
        random.AddComponent<LeaderboardService>();
        var preset = Obj("PresetLeaderboards", parent: boards);
        preset.AddComponent<LeaderboardService>();
        // Both buttons get the same two services, one per mode; only achievementButton tells them
        // apart.
        foreach (var achievements in new[] { false, true })
        {
            var button = Obj(achievements ? "Achievements Button" : "Leaderboard Button", parent: boards);
            var script = button.AddComponent<LeaderBoardButton>();
            script.achievementButton = achievements;
            script.img = button.AddComponent<SpriteRenderer>();
            script.col = button.AddComponent<BoxCollider2D>();
            script.androidPlayStoreRandom = random;
            script.androidPlayStorePreset = preset;
        }
        foreach (var isMusic in new[] { true, false })
        {
            // The music toggle sits at x -1 and the sound-effects toggle at x 1, both at y -3;
            // sprite 0 is the on picture and sprite 1 the off one.
            var toggle = Obj(isMusic ? "MusicToggle" : "SFXToggle", isMusic ? -1 : 1, -3);
            var volume = toggle.AddComponent<VolumeScript>();
            volume.music = isMusic;
            volume.sr = toggle.AddComponent<SpriteRenderer>();
            volume.sprites = new[] { Art(isMusic ? "musicOn" : "sfxOn"), Art(isMusic ? "musicOff" : "sfxOff") };
            toggle.AddComponent<BoxCollider2D>();
        }
        for (int level = 1; level <= 2; level++)
        {
            // PlayButton (level 1) stands at y 0 and RandomButton (level 2) at y -2. These levels
            // match the indexes of NormalGame and RandomGame in All. Only PlayButton gets a Badge
            // image.
            var button = Obj(level == 1 ? "PlayButton" : "RandomButton", 0, 2 - level * 2);
            var start = button.AddComponent<StartButtonScript>();
            start.level = level;
            start.sound = Sound("click");
            if (level == 1)
                start.img = Obj("Badge", parent: button).AddComponent<Image>();
        }
    }

    /// <summary>The part scenes 1 and 2 share: controller and HUD, buttons, player and dead body, control, floor, walls,
    /// platforms and the outside services.</summary>
    static void GamePart()
    {
        var gc = Obj("GameController");
        controller = gc.AddComponent<GameControllerScript>();
        controller.cam = Obj("Main Camera").AddComponent<Camera>();
        controller.txt = Obj("Score", 0, 4.5f).AddComponent<Text>();
        // The new-record banner starts inactive.
        controller.hiScoreObj = Obj("NewRecord", 0, 3.5f, active: false);
        controller.hiScoreObj.AddComponent<NewRecordScript>().sr = controller.hiScoreObj.AddComponent<SpriteRenderer>();
        controller.spawnedSaws = Obj("SpawnedSaws");
        controller.cont = Art("continue");
        controller.buyIAP = Art("buyLives");
        controller.numberOfContinuesText = Obj("Continues").AddComponent<Text>();
        // Starts inactive; FaceBookText is its child, so it shows only with it.
        controller.getMoreLives = Obj("GetMoreLives", active: false);
        var share = Obj("FaceBookText", parent: controller.getMoreLives);
        share.AddComponent<FaceBookTextScript>().txt = share.AddComponent<Text>();
        controller.sound = Sound("livesGiven");
        Obj("Lives_Given").AddComponent<Image>().enabled = false;

        // Made before the player, whose Awake hides the restart and continue buttons; the menu button is saved off.
        var menu = Obj("Menu", -2, 1, active: false);
        menu.AddComponent<RestartScript>().sound = Sound("click");
        var restart = Obj("Restart", 0, 1);
        restart.AddComponent<RestartScript>().sound = Sound("click");
        var cont = Obj("Continue", 2, 1);
        controller.contImage = cont.AddComponent<Image>();
        cont.AddComponent<ContinueButtonSpriteChanger>().img = controller.contImage;
        var effect = Obj("RestartEffect");
        var sparks = effect.AddComponent<ParticleSystem>();
        var grey = new Color(0.5f, 0.5f, 0.5f);
        // Two grey particles are placed by hand, so the effect has particles whose colour can be
        // read and changed.
        sparks.particles = new[] { new ParticleSystem.Particle { position = new Vector3(0, 0.5f, 0), color = grey }, new ParticleSystem.Particle { position = new Vector3(0, -0.5f, 0), color = grey } };
        effect.AddComponent<ParticleEffectColorScript>().m_currentParticleEffect = sparks;

        player = Obj("Player");
        player.tag = "Player";
        var p = player.AddComponent<PlayerScript>();
        // The player's script field points to its own component.
        p.playerScrip = p;
        p.rb2D = player.AddComponent<Rigidbody2D>();
        p.sr = player.AddComponent<SpriteRenderer>();
        // The box is 0.6 wide and 1 high, from the player's feet up. The floor spans y -0.01 to
        // 0.01, so a player at y 0 touches it, since edges that meet count as overlapping.
        p.boxCol = Box(player, 0.6f, 1, offsetY: 0.5f);
        p.mask = 1 << Ground;
        p.anim = player.AddComponent<Animator>();
        p.deathSound = Sound("death");
        p.contSound = Sound("continue");
        p.restartButton = restart;
        p.menuButton = menu;
        p.continueButton = cont;
        p.restartEffect = effect;
        // The dead body starts inactive. Its three limbs sit at x -0.2, 0 and 0.2 (0.2 × i - 0.4)
        // and y 0.5, and each keeps the player's transform.
        p.dedPlayer = Obj("DeadPlayer", active: false);
        for (int i = 1; i <= 3; i++)
        {
            var limb = Obj("Limb" + i, 0.2f * i - 0.4f, 0.5f, p.dedPlayer);
            var l = limb.AddComponent<ExplodeLimbScript>();
            l.rb2D = limb.AddComponent<Rigidbody2D>();
            l.sr = limb.AddComponent<SpriteRenderer>();
            l.pr = limb.AddComponent<ParticleSystem>();
            l.player = player.transform;
        }

        var control = Obj("Control");
        var touch = control.AddComponent<LevelScript>();
        touch.playerScript = p;
        touch.player = player;
        touch.playerRB2D = p.rb2D;
        // A trigger 40 by 20 around the origin covers the play area, so a pointer anywhere in x
        // -20..20 and y -10..10 lies inside a collider.
        Box(control, 40, 20, trigger: true);
        var floor = Obj("Floor");
        floor.layer = Ground;
        // The floor is 16 wide and 0.02 high at y 0, on the ground layer.
        Box(floor, 16, 0.02f);
        foreach (var side in new[] { "LeftWall", "RightWall" })
        {
            // Walls stand at x -8 and 8, each tagged with its own name.
            var wall = Obj(side, side == "LeftWall" ? -8 : 8);
            wall.tag = side;
            Box(wall, 0.2f, 10);
        }
        foreach (var top in new[] { true, false })
        {
            // Both platforms are at x -4, the top one at y 1.5 and the bottom one at y -1.5; top
            // and bottom are always opposite.
            var platform = Obj(top ? "TopPlatform" : "BottomPlatform", -4, top ? 1.5f : -1.5f);
            platform.layer = Ground;
            var one = platform.AddComponent<PlatformScript>();
            one.top = top;
            one.bottom = !top;
            one.col = Box(platform, 2, 0.2f);
        }
        // Service objects carry the names the other code finds them by.
        Obj("AnalyticsObject").AddComponent<Analytics>();
        Obj("IAP_Stuff").AddComponent<Store>();
        Obj("AppLovinObject").AddComponent<VideoAds>();
        Obj("ProfileEvents").AddComponent<ProfileEvents>();
    }

    static GameObject Key(string name, bool top, Transform door, GameObject parent = null, float x = -3)
    {
        // The top key sits at y 0.7 and the bottom key at y -0.7, local to the parent when one is
        // given.
        var key = Obj(name, x, top ? 0.7f : -0.7f, parent);
        var k = key.AddComponent<KeyScript>();
        k.key1 = top;
        k.door = door;
        k.sound = Sound("key");
        Box(key, 0.4f, 0.4f, trigger: true);
        return key;
    }

    static GameObject Spike(string name, float x, bool top, DoorScript door = null, GameObject parent = null, bool active = true)
    {
        // Bottom spikes sit at y -0.25 and are flipped by a y scale of -1. Without a door, door,
        // key1 and key2 stay null. With one, its key1 and key2 must already be set, as RandomGame
        // does before building hazards.
        var spike = Obj(name, x, top ? 0.25f : -0.25f, parent, active);
        spike.transform.localScale = new Vector3(1, top ? 1 : -1, 1);
        var s = spike.AddComponent<SpikeScript>();
        s.col = Box(spike, 0.8f, 0.5f, trigger: true);
        s.player = player.transform;
        s.door = door?.transform;
        s.key1 = door?.key1.transform;
        s.key2 = door?.key2.transform;
        return spike;
    }

    static GameObject Saw(string name, float x, float y, bool upAndDown, GameObject parent = null, bool active = true)
    {
        var saw = Obj(name, x, y, parent, active);
        var s = saw.AddComponent<SawbladeScript>();
        // Besides the trigger box, each saw gets a circle collider of default size and four
        // inactive Blood children, each with its own particle system, matched by index in blood
        // and pr.
        Box(saw, 0.8f, 0.8f, trigger: true);
        s.circCol = saw.AddComponent<CircleCollider2D>();
        s.rb2D = saw.AddComponent<Rigidbody2D>();
        s.sr = saw.AddComponent<SpriteRenderer>();
        s.upAndDown = upAndDown;
        s.blood = new GameObject[4];
        s.pr = new ParticleSystem[4];
        for (int i = 0; i < 4; i++)
        {
            s.blood[i] = Obj("Blood", parent: saw, active: false);
            s.pr[i] = s.blood[i].AddComponent<ParticleSystem>();
        }
        return saw;
    }

    static GameObject Spawner(string name, float x, float y, float timer, GameObject parent = null, bool active = true)
    {
        var spawner = Obj(name, x, y, parent, active);
        var s = spawner.AddComponent<SpawnerScript>();
        s.timer = timer;
        // The saw is built and then taken out of the scene by Prefab, so it exists only through
        // the clones made from it.
        s.hazard = Engine.Prefab(Saw("Saw", 0, 0, false));
        return spawner;
    }

    static GameObject WreckingBall(string name, float x, float y, GameObject parent, bool active = true)
    {
        var ball = Obj(name, x, y, parent, active);
        var w = ball.AddComponent<WreckingBallScript>();
        w.rb2D = ball.AddComponent<Rigidbody2D>();
        w.sr = ball.AddComponent<SpriteRenderer>();
        // WreckingBall always needs a parent; callers pass WreckingBalls or a level.
        Box(ball, 1, 1, trigger: true);
        return ball;
    }

    static GameObject Thresh(GameObject hazard, float threshNum)
    {
        // Returns the same object, so a hazard can be built and given its threshold inside one
        // array entry.
        hazard.AddComponent<ThreshScript>().threshNum = threshNum;
        return hazard;
    }

    /// <summary>Scene 2: the game part, the door with its two keys, and the hazards it picks from.</summary>
    static void RandomGame()
    {
        GamePart();
        // The door sits at x 3, 0.01 above the floor line.
        var door = Obj("Door", 3, 0.01f);
        var d = door.AddComponent<DoorScript>();
        d.sr = door.AddComponent<SpriteRenderer>();
        d.doorSprites = new[] { Art("doorClosed"), Art("doorOpen") };
        d.col = Box(door, 0.8f, 1, trigger: true, offsetY: 0.5f);
        d.sound = Sound("door");
        d.spawnedSaws = controller.spawnedSaws;
        door.AddComponent<ChangeColorScript>().sr = d.sr;
        d.sparkles = Obj("Sparkles", parent: door);
        d.sparkleSys = d.sparkles.AddComponent<ParticleSystem>();
        // Keys are made and stored in key1 and key2 before the hazards, since Spike reads them
        // from the door.
        foreach (var top in new[] { true, false })
        {
            var key = Key(top ? "Key1" : "Key2", top, door.transform);
            key.AddComponent<ChangeColorScript>().sr = key.AddComponent<SpriteRenderer>();
            if (top)
                d.key1 = key;
            else
                d.key2 = key;
        }
        // Only Spike1 starts active; threshNum runs 1, 1, 2, 2, 3, 3, 3 across the seven hazards.
        controller.wreckingBalls = Obj("WreckingBalls");
        d.hazards = new[]
        {
            Thresh(Spike("Spike1", -5, true, d), 1),
            Thresh(Spike("Spike2", 5, false, d, active: false), 1),
            Thresh(Saw("Saw1", -3, 4, true, active: false), 2),
            Thresh(Saw("Saw2", 3, -4, true, active: false), 2),
            Thresh(Spawner("Spawner1", 6, 4, 5, active: false), 3),
            Thresh(WreckingBall("WreckingBall1", 0, 4, controller.wreckingBalls, active: false), 3),
            Thresh(WreckingBall("WreckingBall2", 0, -4, controller.wreckingBalls, active: false), 3),
        };
    }

    /// <summary>Scene 1: the game part, the door, the joystick and 51 levels, each with two keys; hazards from level 2,
    /// the tutorial on level 1 and the chick on level 51.</summary>
    static void NormalGame()
    {
        GamePart();
        var door = Obj("Door", 6, 0.01f);
        var d = door.AddComponent<DoorScript_Progression>();
        d.sr = door.AddComponent<SpriteRenderer>();
        d.doorSprites = new[] { Art("doorClosed"), Art("doorOpen") };
        d.col = Box(door, 0.8f, 1, trigger: true, offsetY: 0.5f);
        d.sound = Sound("door");
        d.spawnedSaws = controller.spawnedSaws;
        d.sparkles = Obj("Sparkles", parent: door);
        d.sparkleSys = d.sparkles.AddComponent<ParticleSystem>();
        Obj("CNJoystick.Y").AddComponent<CNJoystick>();
        var progression = Obj("Levels").AddComponent<LevelProgressionScript>();
        // Only Level1 starts active; the other levels are built inactive, and their scripts wake
        // when a level is activated.
        progression.levels = new GameObject[51];
        for (int n = 1; n <= 51; n++)
        {
            var level = progression.levels[n - 1] = Obj("Level" + n, parent: progression.gameObject, active: n == 1);
            // Key x positions move with n: for n = 1, Key1 is at -6 + 1 = -5 and Key2 at 3 - 1 =
            // 2.
            Key("Key1", true, door.transform, level, -6 + n % 5);
            Key("Key2", false, door.transform, level, 3 - n % 4);
            // Levels 2 to 50 get one hazard each, cycling every four levels: n = 2 spike, 3 saw, 4
            // spawner, 5 wrecking ball, 6 spike again. An even n puts saws, spawners and balls at
            // y 4 and spikes on top; an odd n puts them at y -4 and spikes below. These spikes
            // have no door. The discard is needed because a switch expression must be used as a
            // value.
            if (n > 1 && n < 51)
                _ = ((n - 2) % 4) switch
                {
                    0 => Spike("Spike" + n, -1 - n % 3, n % 2 == 0, parent: level),
                    1 => Saw("Saw" + n, 2, n % 2 == 0 ? 4 : -4, true, level),
                    2 => Spawner("Spawner" + n, -6, n % 2 == 0 ? 4 : -4, 4, level),
                    _ => WreckingBall("WreckingBall" + n, 0, n % 2 == 0 ? 4 : -4, level),
                };
        }
        // The tutorial is a child of Level1, so it goes away with that level.
        var tutorial = Obj("Tutorial", 0, 3, progression.levels[0]);
        tutorial.AddComponent<DisableTextScript>();
        tutorial.AddComponent<Text>().text = "Touch either side to run, above or below to switch and jump";

        var chick = Obj("Chick", 6, 0, progression.levels[50]);
        // The chick is tagged Player like the player, and its collider starts disabled, so click
        // and touch refuse it until the collider is enabled.
        chick.tag = "Player";
        var c = chick.AddComponent<Chick_Script>();
        c.anim = chick.AddComponent<Animator>();
        c.rb2D = chick.AddComponent<Rigidbody2D>();
        c.sr = chick.AddComponent<SpriteRenderer>();
        c.col = Box(chick, 0.5f, 0.6f, offsetY: 0.3f);
        c.col.enabled = false;
        c.dialogue = new GameObject[6];
        for (int i = 0; i < 6; i++)
            c.dialogue[i] = Obj("Bubble" + i, 0, 1.2f, chick, false);
        c.cage = Obj("Cage", 5, 2.2f, progression.levels[50]);
        c.scoreTxt = controller.txt.gameObject;
        c.sound = Sound("chirp");
        c.phaseSound = Sound("phase");
        // The phase effect becomes a prefab before its components are added; Prefab returns the
        // same object, so they still land on it.
        c.effect = Engine.Prefab(Obj("PhaseEffect"));
        c.effect.AddComponent<PhaseParticleEffectColorScript>().m_currentParticleEffect = c.effect.AddComponent<ParticleSystem>();
    }

    /// <summary>Scene 3: the end scene and its fireworks.</summary>
    static void EndGame()
    {
        Obj("Main Camera").AddComponent<Camera>();
        Obj("EndGame").AddComponent<EndGameSceneScript>();
        var fireworks = Obj("Fireworks");
        var f = fireworks.AddComponent<ParticleSoundScript>();
        f.particle = fireworks.AddComponent<ParticleSystem>();
        // The fireworks have a half-second delay and a two-second lifetime, with two firework
        // sounds to choose from while rand is set.
        f.particle.startDelay = 0.5f;
        f.particle.startLifetime = 2;
        f.sfx = new[] { Sound("firework1"), Sound("firework2") };
        f.rand = true;
    }
}
