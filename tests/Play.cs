/*
 * Drives the game through text commands and checks, with xUnit, both the screen text that comes
 * back and the static controller fields such as GameControl.gameControl and
 * LevelControl.levelControl. Player wraps the host: Start wipes the saved prefs, seeds Random and
 * launches a scene, and Do then feeds commands to Game.Run and joins the text each one returns.
 * Play, FillSlots, Notices, Count and Named all build on Start, Do and Host, so each test calls
 * Start before anything else.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example host as a player would. The engine's state is static, so every test starts
/// its scene afresh with an empty save.
/// </summary>
public static class Player
{
    public static string Start(string scene = "Main Scene", bool bot = false, bool test = false)
    {
        // The prefs are cleared before Game.Launch so the scene loads from an empty save, and
        // Random is seeded with 1 so random choices repeat the same way on every run.
        PlayerPrefs.DeleteAll();
        Random.InitState(1);
        return Game.Launch(scene, bot, test);
    }

    public static string Do(params string[] commands)
    {
        // Commands run one at a time in the order given, and their texts are joined into one
        // string. No commands gives "".
        return string.Concat(commands.Select(Game.Run));
    }

    public static string FillSlots()
    {
        // Two moves go in each colour, slots 1 and 2 of each. The move numbers 1, 14, 23, 4, 20,
        // 22 are the values the tests later expect in Tab1 to Tab6.
        return Do("drag Move1 Pink 1", "drag Move14 Yellow 1", "drag Move23 Blue 1", "drag Move4 Pink 2", "drag Move20 Yellow 2", "drag Move22 Blue 2");
    }

    /// <summary>
    /// From the main menu through difficulty, dancer, song and moves into the countdown.
    /// </summary>
    public static string Play(string difficulty = "Easy", int song = 1)
    {
        // The menu texts are thrown away: only what "click Go" prints is returned. For example,
        // song 1 becomes the command "click Play 1".
        Do("click Start", "click " + difficulty, "click Select", "click Play " + song);
        FillSlots();
        return Do("click Go");
    }

    /// <summary>
    /// Runs the frames for that long and gives the text of every notification that appears meanwhile.
    /// </summary>
    public static List<string> Notices(float seconds)
    {
        // Notifications already on screen are recorded first, so only new ones are reported.
        List<GameObject> seen = Host.Objects.Where(o => o.name == "Notification(Clone)").ToList();
        int before = seen.Count;
        // The loop runs seconds × 60 steps, so 17 seconds gives 1020 calls to Host.Step, and 0.5
        // gives 30.
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            Host.Step();
            seen.AddRange(Host.Objects.Where(o => o.name == "Notification(Clone)" && !seen.Contains(o)));
        }
        // The notifications found before the first step sit at the front of the list, so removing
        // that many leaves only the new ones, in the order they appeared.
        seen.RemoveRange(0, before);
        return seen.Select(o => o.GetComponent<Text>().text).ToList();
    }

    public static int Count<T>() where T : Component
    {
        // This counts GameObjects, not components, and only those active in the hierarchy. The
        // null test uses the engine's ==, so a destroyed component counts as missing.
        return Host.Objects.Count(o => o.activeInHierarchy && o.GetComponent<T>() != null);
    }

    public static GameObject Named(string name)
    {
        // Returns the first match in Host.Objects order, and throws if no object has that name.
        return Host.Objects.First(o => o.name == name);
    }
}

public class PlayTests
{
    [Fact]
    public void LaunchShowsLoadingThenMainMenuWithMusicAndStars()
    {
        string screen = Player.Start("Load Screen");
        Assert.Contains("Loading 10%", screen);
        Assert.Contains("Loading 85%", screen);
        Assert.Contains("[Start]", screen);
        Assert.Contains("Star Count: 0", screen);
        Assert.Contains("Music: Menu Music", screen);
        Assert.Equal("Main Scene", Host.Scene);
        // Progress on a song that is still locked stays 0 after launch. Exactly one AdsControl
        // exists once loading has passed through to the main menu.
        Assert.Equal(0, PlayerPrefs.GetInt("currentProgress-2"));
        Assert.Single(Object.FindObjectsOfType(typeof(AdsControl)));
    }

    [Fact]
    public void MenusChooseDifficultyDancerAndSongAndEveryBackReturns()
    {
        Player.Start();
        Assert.Contains("[Easy] [Medium] [Hard] [Back]", Player.Do("click Start", "click Medium"));
        Assert.Equal(1, GameControl.gameControl.difficulty);
        Assert.Contains("Dancer: Dancer B", Player.Do("click Left"));
        Assert.Equal(1, GameControl.gameControl.currentCharacter);
        Assert.Equal("Dancer B(Clone)", PlayerControl.playerControl.animationControl.name);
        Player.Do("click Right");
        Assert.Equal(0, GameControl.gameControl.currentCharacter);
        string songs = Player.Do("click Select");
        Assert.Contains("Locked Title: Second Wind", songs);
        Assert.Contains("Label: More songs coming soon", songs);
        // The number of "[Play]" occurrences is the number of pieces minus one. Here that is one,
        // so only the first song can be played on a fresh save.
        Assert.Equal(1, songs.Split("[Play]").Length - 1);
        Assert.Contains("Choose a dancer", Player.Do("click Back"));
        Assert.Contains("Choose a difficulty", Player.Do("click Back"));
        Assert.Contains("[Choreograph]", Player.Do("click Back"));
        Assert.Contains("Slots:", Player.Do("click Start", "click Easy", "click Select", "click Play 1"));
        Assert.Contains("Title: Opening Night", Player.Do("click Back"));
    }

    [Fact]
    public void TokensDraggedOntoSlotsSetColoursMovesAndTheStartButton()
    {
        Player.Start();
        string board = Player.Do("click Start", "click Easy", "click Select", "click Play 1");
        Assert.DoesNotContain("[Go]", board);
        Assert.Contains("Pink Move1 (Pink Token)", Player.Do("drag Move1 Pink 1"));
        Assert.Equal(1, GameControl.gameControl.Tab1);
        Assert.Equal("Move 1", GameControl.gameControl.moveIcons[0].name);
        string swapped = Player.Do("drag Move5 Pink 1");
        Assert.Contains("Pink Move5 (Pink Token)", swapped);
        // Dropping Move5 on a slot that already holds Move1 sends Move1 back to the tray with the
        // plain token texture.
        Assert.Contains("Tray: Move4 (Token), Move1 (Token), Move8 (Token)", swapped);
        Assert.Equal("Token", Player.Named("Move1").GetComponent<RawImage>().texture.name);
        Assert.Equal(5, GameControl.gameControl.Tab1);
        Assert.DoesNotContain("[Go]", swapped);
        string full = Player.FillSlots();
        Assert.Contains("[Go]", full);
        // Each TabN holds the move number placed in slot N, in the order FillSlots places them.
        Assert.Equal(new[] { 1, 14, 23, 4, 20, 22 }, new[] { GameControl.gameControl.Tab1, GameControl.gameControl.Tab2, GameControl.gameControl.Tab3, GameControl.gameControl.Tab4, GameControl.gameControl.Tab5, GameControl.gameControl.Tab6 });
        Assert.Contains("Score: 0", Player.Do("click Go"));
        Assert.Equal("Move 22", Player.Named("Icon 6").GetComponent<RawImage>().texture.name);
    }

    [Fact]
    public void BotPlaysTheChartWithBadgesNoticesLightsAndDancers()
    {
        Player.Start(bot: true);
        Assert.Contains("Countdown: 3", Player.Play());
        Player.Do("wait 3.5");
        Assert.Equal(1, Player.Count<NoteControl>());
        // Over 17 seconds, which is 1020 steps, exactly one "Full Combo!" notice must appear.
        Assert.Equal(1, Player.Notices(17f).Count(n => n == "Full Combo!"));
        Assert.Contains("x4: x4", Player.Do("look"));
        Assert.Equal(4, ComboBarControl.comboBarControl.multiplier);
        Assert.True(Player.Named("Stars").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(PlayerControl.playerControl.animationControl2.playedAnimations.Count > 1);
        Assert.NotEqual(Color.white, LightControl.lightControl.targetColor);
        Player.Do("wait 5");
        // The chart has 12 notes and the bot hits all 12.
        Assert.Equal(12, EndMenuControl.endMenuControl.totalNotes);
        Assert.Equal(12, EndMenuControl.endMenuControl.notesHit);
    }

    [Fact]
    public void ResultsKeepTheScoreAddStarsAndUnlockTheNextSong()
    {
        Player.Start(bot: true);
        Player.Play();
        string results = Player.Do("wait 30");
        int score = EndMenuControl.endMenuControl.score;
        Assert.Contains("Percentage: 100%", results);
        Assert.Contains("Score: " + score, results);
        // The results must show two stars, and the same number is saved in prefs and held in
        // GameControl.
        Assert.Equal(2, results.Split("Star: *").Length - 1);
        Assert.Equal(2, PlayerPrefs.GetInt("stars"));
        Assert.Equal(2, GameControl.gameControl.stars);
        Assert.Equal(1, PlayerPrefs.GetInt("currentProgress-0"));
        string list = Player.Do("click Songs");
        Assert.Contains("Percent: 100%", list);
        Assert.Contains("Best: " + score, list);
        // After the first song is cleared, two songs can be played.
        Assert.Equal(2, list.Split("[Play]").Length - 1);
    }

    [Fact]
    public void TappingAPadAsItsNoteArrivesHitsAndLateNotesMiss()
    {
        Player.Start();
        Player.Play();
        NoteControl note = null;
        // Steps one frame at a time until a note's distance is between 0 and 0.03, or 600 frames
        // have passed. The implicit bool test also stops on a note that has been destroyed.
        for (int frame = 0; frame < 600 && !(note && note.distance < 0.03f && note.distance > 0); frame++)
        {
            Player.Do("wait 0");
            note = (NoteControl)Object.FindObjectsOfType(typeof(NoteControl)).FirstOrDefault();
        }
        Player.Do("tap 1");
        Assert.Equal(1, LevelControl.levelControl.notesHit);
        Assert.Equal(1, LevelControl.levelControl.noteStreak);
        Assert.Contains("Dancers: Dance 1", Player.Do("wait 0.2"));
        // The next note passes untapped, so the streak drops to 0 while notesHit stays at 1.
        Player.Do("wait 4");
        Assert.Equal(0, LevelControl.levelControl.noteStreak);
        Assert.Equal(1, LevelControl.levelControl.notesHit);
    }

    [Fact]
    public void PauseMenuResumesRestartsAndLeavesInNormalPlay()
    {
        Player.Start();
        Player.Play();
        Player.Do("wait 6");
        Assert.Contains("Music: song1 (stopped)", Player.Do("click Pause"));
        Assert.True(LevelControl.levelControl.paused);
        // The newline right after "song1" shows the music is playing again, not marked
        // "(stopped)".
        Assert.Contains("Music: song1\n", Player.Do("click Resume"));
        Player.Do("click Pause");
        Assert.Contains("Countdown: 3", Player.Do("click Restart"));
        // Restart starts the chart afresh, so no notes have been counted yet.
        Assert.Equal(0, LevelControl.levelControl.totalNotes);
        Player.Do("click Pause");
        Assert.Contains("Title: Opening Night", Player.Do("click Select Level"));
        // Leaving for the song list does not clear the paused flag.
        Assert.True(LevelControl.levelControl.paused);
        Player.Do("click Play 1", "click Go", "click Pause");
        Assert.Contains("[Choreograph]", Player.Do("click Home"));
    }

    [Fact]
    public void AdsShowAfterStopsAndPausesAndReloadEachTime()
    {
        Player.Start();
        for (int i = 0; i < 6; i++)
        {
            // Six direct calls must each log an ad. The log is then cleared so the later check
            // sees only ads from pausing and going home.
            AdsControl.Instance.showAds();
        }
        Assert.Equal(6, Host.Log.Count(l => l.StartsWith("Interstitial ad shown")));
        Host.Log.Clear();
        Player.Play();
        string shown = Player.Do("click Pause", "click Resume", "click Pause", "click Resume", "click Pause", "click Home");
        Assert.Contains("> Interstitial ad shown", shown);
    }
}
