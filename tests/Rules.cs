/*
 * Tests saved data and scoring. SaveDataTests cover three things: the pickle round trip through a
 * string and through a file, the rejection of types outside the save shapes, and the __Init__
 * defaults and score, star and custom-song helpers, including a save wipe when the stored version
 * is lower. ScoringTests set fields on EndMenuControl, ScoreControl, ComboBarControl and
 * LevelControl directly and advance frames with Host.Step. Each test starts from Player.Start, so
 * the progress and star totals it checks begin from fresh defaults.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

public class SaveDataTests
{
    [Fact]
    public void PickleRoundTripsTheSaveTypesAndRefusesOthers()
    {
        // The table has the same shape as a saved routine: a song name, int pad numbers and float
        // times.
        Hashtable table = new Hashtable { ["routine"] = new ArrayList { "song1", new[] { 1, 4 }, new[] { 0.5f, 1.5f } } };
        ArrayList back = (ArrayList)EVDARIA.pickle.loads(EVDARIA.pickle.dumps(table))["routine"];
        Assert.Equal("song1", back[0]);
        Assert.Equal(new[] { 1, 4 }, back[1]);
        Assert.Equal(new[] { 0.5f, 1.5f }, back[2]);

        // Uses a random temp file name so that runs don't collide, and deletes the file after
        // reading it back.
        string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        EVDARIA.pickle.dump(path, table);
        Assert.Equal(new[] { 1, 4 }, ((ArrayList)EVDARIA.pickle.load(path)["routine"])[1]);
        File.Delete(path);

        MemoryStream stream = new MemoryStream();
        // A List<int> is serialised with BinaryFormatter and base64-encoded. loads rejects it with
        // SerializationException, while the Hashtable, ArrayList and arrays above round-trip.
        new BinaryFormatter().Serialize(stream, new Hashtable { ["bad"] = new List<int> { 1 } });
        Assert.Throws<SerializationException>(() => EVDARIA.pickle.loads(System.Convert.ToBase64String(stream.ToArray())));
    }

    [Fact]
    public void InitSeedsDefaultsAndKeepsScoresStarsAndRoutines()
    {
        Player.Start();
        __Init__ init = __Init__.init;
        // A fresh start writes version 1, zero progress and an empty customSongs table.
        Assert.Equal(1f, PlayerPrefs.GetFloat("version"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentProgress-1"));
        Assert.Empty(EVDARIA.pickle.loads(PlayerPrefs.GetString("customSongs")));
        // readScore returns stars, percent of notes hit and score. A level that has never been
        // played gives three zeros.
        Assert.Equal(new ArrayList { 0, 0, 0 }, init.readScore("song1", 0));

        // Scores are kept per song and per second argument: saving under 1 and 2 leaves entry 0 at
        // zeros.
        init.saveScore("song1", 1, 3, 90, 5000);
        init.saveScore("song1", 2, 1, 40, 900);
        Assert.Equal(new ArrayList { 3, 90, 5000 }, init.readScore("song1", 1));
        Assert.Equal(new ArrayList { 0, 0, 0 }, init.readScore("song1", 0));
        // addStars adds to the saved count: 3 + 2 = 5.
        init.addStars(3);
        init.addStars(2);
        Assert.Equal(5, PlayerPrefs.GetInt("stars"));

        // A custom song can hold a score under its own name. Removing it deletes that key and its
        // entry in the Choreograph list.
        init.saveCustomSong("Mine", "song2", new[] { 2 }, new[] { 1f });
        init.saveScore("Mine", 0, 1, 50, 100);
        Assert.Contains("Title: Mine", Player.Do("click Choreograph"));
        init.removeCustomSong("Mine");
        Assert.False(PlayerPrefs.HasKey("Mine"));
        Assert.DoesNotContain("Title: Mine", Player.Do("click Back", "click Choreograph"));

        // retrieveSongByName returns the clip of the level with that song name (levels[1] for
        // song2) and null for an unknown name.
        Assert.Same(init.levels[1].song, init.retrieveSongByName("song2"));
        Assert.Null(init.retrieveSongByName("song9"));
    }

    [Fact]
    public void AVersionRiseWipesTheSaveAndTestModeUnlocksEveryLevel()
    {
        PlayerPrefs.DeleteAll();
        // Simulates an older save at version 0.5 that holds stars and progress.
        PlayerPrefs.SetFloat("version", 0.5f);
        PlayerPrefs.SetInt("stars", 9);
        PlayerPrefs.SetInt("currentProgress-0", 2);
        // A launch with a lower stored version wipes stars and progress and reseeds customSongs. A
        // second launch at the current version keeps the 9 stars.
        Game.Launch("Main Scene");
        Assert.Equal(0, PlayerPrefs.GetInt("stars"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentProgress-0"));
        Assert.True(PlayerPrefs.HasKey("customSongs"));
        PlayerPrefs.SetInt("stars", 9);
        Game.Launch("Main Scene");
        Assert.Equal(9, PlayerPrefs.GetInt("stars"));

        // Test mode sets hard progress to 2, so all three songs show Play, and it leaves
        // customSongs empty.
        string songs = Player.Start(test: true) + Player.Do("click Start", "click Hard", "click Select");
        Assert.Equal(2, PlayerPrefs.GetInt("currentProgress-2"));
        Assert.Equal(3, songs.Split("[Play]").Length - 1);
        Assert.Empty(EVDARIA.pickle.loads(PlayerPrefs.GetString("customSongs")));
    }
}

public class ScoringTests
{
    /// <summary>
    /// Shows the results of a run of level index on the current difficulty and lets them tally.
    /// </summary>
    static void Finish(int index, int score, int stars)
    {
        LevelControl.levelControl.level = __Init__.init.levels[index];
        EndMenuControl results = EndMenuControl.endMenuControl;
        results.render(true);
        results.score = score;
        results.stars = stars;
        // 3 of 4 notes hit gives the 75 percent seen in the saved scores.
        results.notesHit = 3;
        results.totalNotes = 4;
        // Setting state to 0 and stepping two seconds lets the results finish their tally and
        // save.
        results.state = 0;
        Host.Step(2f);
    }

    [Fact]
    public void ResultsKeepOnlyABetterScoreAndUnlockOnlyFromTheLastUnlockedSongWithAStar()
    {
        Player.Start();
        // Scores are kept only when higher: 400 leaves 500, and 900 replaces it. Stars accumulate
        // 0 + 2 + 3 + 1 + 4 = 10. Progress rises only when the last unlocked song earns a star:
        // song1 at 2 stars gives 1 and song2 gives 2. Progress stays at 2 after song3 and is kept
        // per difficulty, so currentProgress-1 stays 0.
        Finish(0, 500, 0);
        Assert.Equal(new ArrayList { 0, 75, 500 }, __Init__.init.readScore("song1", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("currentProgress-0"));
        Finish(0, 400, 2);
        Assert.Equal(500, __Init__.init.readScore("song1", 0)[2]);
        Assert.Equal(2, GameControl.gameControl.stars);
        Assert.Equal(1, PlayerPrefs.GetInt("currentProgress-0"));
        Finish(0, 900, 3);
        Assert.Equal(new ArrayList { 3, 75, 900 }, __Init__.init.readScore("song1", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("currentProgress-0"));
        Finish(1, 900, 1);
        Finish(2, 900, 4);
        Assert.Equal(2, PlayerPrefs.GetInt("currentProgress-0"));
        Assert.Equal(10, PlayerPrefs.GetInt("stars"));
        Assert.Equal(0, PlayerPrefs.GetInt("currentProgress-1"));
    }

    [Fact]
    public void StarsCountTheFullQuartersOfMaxScore()
    {
        Player.Start();
        // With maxScore 1000, stars are whole quarters capped at 4: 249 gives 0, 250 gives 1, 999
        // gives 3, and 1000 or 5000 give 4.
        int[] scores = { 0, 249, 250, 999, 1000, 5000 };
        int[] stars = { 0, 0, 1, 3, 4, 4 };
        for (int i = 0; i < scores.Length; i++)
        {
            ScoreControl.scoreControl.maxScore = 1000;
            LevelControl.levelControl.score = scores[i];
            Host.Step();
            Assert.Equal(stars[i], ScoreControl.scoreControl.stars);
        }
        // A maxScore of 0 gives 0 stars.
        ScoreControl.scoreControl.maxScore = 0;
        Host.Step();
        Assert.Equal(0, ScoreControl.scoreControl.stars);
    }

    [Fact]
    public void ComboBarBandsGiveTheMultiplierAndOneFullComboNotice()
    {
        Player.Start();
        Player.Play();
        // The bands map 0.2, 0.5, 0.8 and 1 to multipliers 1 to 4, and 1.2 stays at 4. x3 shows
        // above multiplier 2. Full Combo appears each time 4 is reached from below (after 0.8 and
        // after 0.1), and not again at 1.2.
        float[] percentages = { 0.2f, 0.5f, 0.8f, 1f, 1.2f, 0.1f, 1f };
        int[] multipliers = { 1, 2, 3, 4, 4, 1, 4 };
        List<string> notices = new List<string>();
        for (int i = 0; i < percentages.Length; i++)
        {
            ComboBarControl.comboBarControl.percentage = percentages[i];
            notices.AddRange(Player.Notices(1 / 60f));
            Assert.Equal(multipliers[i], ComboBarControl.comboBarControl.multiplier);
            Assert.Equal(multipliers[i] > 2, ComboBarControl.comboBarControl.x3.gameObject.activeSelf);
            Assert.Equal(percentages[i], ComboBarControl.comboBarControl.fill.fillAmount);
        }
        Assert.Equal(new[] { "Full Combo!", "Full Combo!" }, notices);
    }

    [Fact]
    public void StreakNoticesComeAt25And50AndEveryHundred()
    {
        Player.Start();
        Player.Play();
        LevelControl level = LevelControl.levelControl;
        // Only 25, 50 and multiples of 100 give a notice, so 24, 26 and 75 stay silent.
        foreach (int streak in new[] { 24, 25, 26, 50, 75, 100, 200 })
        {
            level.noteStreak = streak;
            level.updateStreak();
        }
        Host.Step();
        IEnumerable<string> notices = Host.Objects.Where(o => o.name == "Notification(Clone)").Select(o => o.GetComponent<UnityEngine.UI.Text>().text).Where(t => t.EndsWith("Streak!"));
        Assert.Equal(new[] { "25 Dance Streak!", "50 Dance Streak!", "100 Dance Streak!", "200 Dance Streak!" }, notices);
        // The highest streak keeps the largest value set, 200.
        Assert.Equal(200, level.highestNoteStreak);
    }

    [Fact]
    public void AMissedNoteResetsTheStreakAndShakesTheCamera()
    {
        Player.Start();
        Player.Play();
        Transform rig = CameraShake.cameraShake.transform;
        Vector3 start = rig.localPosition;
        LevelControl.levelControl.noteStreak = 5;
        bool shook = false;
        // Runs up to 540 frames with nothing pressed, until a missed note resets the streak. It
        // then steps ten more frames to catch the shake.
        for (int frame = 0; frame < 540 && LevelControl.levelControl.noteStreak > 0; frame++)
        {
            Host.Step();
        }
        for (int frame = 0; frame < 10; frame++)
        {
            Host.Step();
            shook |= rig.localPosition != start;
        }
        Assert.Equal(0, LevelControl.levelControl.noteStreak);
        Assert.True(shook);
        Assert.Equal(0, LevelControl.levelControl.notesHit);
        // The miss turns the target colour of tab 1's light red.
        Assert.Equal(Color.red, LevelControl.levelControl.tab1.GetComponent<Tab>().lc.targetColor);
    }
}
