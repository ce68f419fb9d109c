// The start's scenes: the objects, names, tags and inspector links the scripts need, built as the editor would have
// saved them. Art is a blank placeholder: sprites and clips are names only.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static (string, Action)[] All => new (string, Action)[] { ("Menu", Menu) };

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };

    /// <summary>Scene 0: the kept music and leaderboard objects, the sound toggles and the two start buttons.</summary>
    static void Menu()
    {
        Obj("Main Camera").AddComponent<Camera>();
        var music = Obj("Music");
        music.AddComponent<MusicLoopScript>().audsrc = music.AddComponent<AudioSource>();
        var boards = Obj("LeaderBoards");
        boards.AddComponent<LeaderboardInitializeScript>();
        var random = Obj("RandomLeaderboards", parent: boards);
        random.AddComponent<LeaderboardService>();
        var preset = Obj("PresetLeaderboards", parent: boards);
        preset.AddComponent<LeaderboardService>();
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
            var toggle = Obj(isMusic ? "MusicToggle" : "SFXToggle", isMusic ? -1 : 1, -3);
            var volume = toggle.AddComponent<VolumeScript>();
            volume.music = isMusic;
            volume.sr = toggle.AddComponent<SpriteRenderer>();
            volume.sprites = new[] { Art(isMusic ? "musicOn" : "sfxOn"), Art(isMusic ? "musicOff" : "sfxOff") };
            toggle.AddComponent<BoxCollider2D>();
        }
        for (int level = 1; level <= 2; level++)
        {
            var button = Obj(level == 1 ? "PlayButton" : "RandomButton", 0, 2 - level * 2);
            var start = button.AddComponent<StartButtonScript>();
            start.level = level;
            start.sound = Sound("click");
            if (level == 1)
                start.img = Obj("Badge", parent: button).AddComponent<Image>();
        }
    }
}
