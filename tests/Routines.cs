/*
 * Tests the routine feature by sending command strings through Player.Do and checking the screen
 * text it returns, along with PlayerPrefs and the game's singletons. GiveStars, BeginRecording and
 * Record build on one another: set the stars, buy song 1 and open a recording, then tap two pads
 * and save the routine. Each test calls Player.Start first and then moves through the menus in a
 * fixed order: buy, record, finish and save, then watch or pause. The last test calls the
 * locked-item shop and the yes/no box directly instead of reaching them through menus.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoutineTests
{
    /// <summary>
    /// Writes the count to both PlayerPrefs and GameControl.gameControl.stars, so that the saved
    /// value and the in-game value agree whichever one the game reads.
    /// </summary>
    static void GiveStars(int stars)
    {
        PlayerPrefs.SetInt("stars", stars);
        GameControl.gameControl.stars = stars;
    }

    /// <summary>
    /// Buys the first song for routines and sets the moves of a recording on it.
    /// </summary>
    static void BeginRecording()
    {
        // Four stars buys song 1 and leaves nothing: the purchase test shows that 3 stars are
        // refused and that 4 stars end at 0.
        GiveStars(4);
        // OK closes the purchase dialog before Record 1 is clicked.
        Player.Do("click Choreograph", "click Create", "click Buy 1", "click OK", "click Record 1");
        Player.FillSlots();
    }

    /// <summary>
    /// Records pads 1 and 4 on the first song and saves the routine under that name.
    /// </summary>
    static string Record(string name)
    {
        BeginRecording();
        // The 4-second wait lets the countdown, which starts at 3, run out before the taps. The
        // 1-second gap between pad 1 and pad 4 is what the save test reads back as a time
        // difference between 0.9 and 1.1.
        Player.Do("click Go", "wait 4", "tap 1", "wait 1", "tap 4", "wait 1", "click Finish");
        return Player.Do("type Name " + name, "click Save");
    }

    [Fact]
    public void BuyingASongForRoutinesNeedsEnoughStars()
    {
        Player.Start();
        GiveStars(3);
        // With 3 stars the purchase is refused, and no Record button appears.
        string refused = Player.Do("click Choreograph", "click Create", "click Buy 1");
        Assert.Contains("Title: Not Enough Stars!", refused);
        Assert.Equal(3, GameControl.gameControl.stars);
        Assert.DoesNotContain("[Record]", refused);
        GiveStars(4);
        string bought = Player.Do("click OK", "click Buy 1");
        Assert.Contains("Title: Song Purchased!", bought);
        Assert.Contains("[Record]", bought);
        // 4 stars minus the price leaves 0, so song 1 costs exactly 4.
        Assert.Equal(0, PlayerPrefs.GetInt("stars"));
        Assert.True(PlayerPrefs.HasKey("Choreography:song1"));
        // After the purchase, the first song shows Record and the other two still show Buy.
        Assert.Contains("[Record] [Buy] [Buy]", Player.Do("click OK", "click Back", "click Create"));
    }

    [Fact]
    public void RecordingARoutineSavesItUnderANameAndListsIt()
    {
        Player.Start();
        BeginRecording();
        Assert.Contains("Countdown: 3", Player.Do("click Go"));
        Player.Do("wait 4", "tap 1", "wait 1", "tap 4", "wait 1");
        // Each tap adds one PreviewNoteControl, so two taps give two.
        Assert.Equal(2, Player.Count<PreviewNoteControl>());
        string end = Player.Do("click Finish");
        Assert.Contains("Song: Opening Night", end);
        Assert.Contains("Moves: 2", end);
        // Saving with an empty name is refused, and the pickled customSongs table stays empty.
        Assert.Contains("The custom song name must be at least 1 character in length.", Player.Do("click Save"));
        Assert.Empty(EVDARIA.pickle.loads(PlayerPrefs.GetString("customSongs")));
        string list = Player.Do("click OK", "type Name Mine", "click Save");
        Assert.Contains("Title: Mine", list);
        // A saved routine is stored in the customSongs table under its name as an ArrayList of the
        // song name, the pad numbers and the tap times.
        ArrayList saved = (ArrayList)EVDARIA.pickle.loads(PlayerPrefs.GetString("customSongs"))["Mine"];
        Assert.Equal("song1", saved[0]);
        Assert.Equal(new[] { 1, 4 }, (int[])saved[1]);
        Assert.InRange(((float[])saved[2])[1] - ((float[])saved[2])[0], 0.9f, 1.1f);
    }

    [Fact]
    public void RecordEndMenuRestartsGoesHomeAndBackToTheSongs()
    {
        Player.Start();
        BeginRecording();
        Player.Do("click Go", "wait 4", "click Finish");
        // Restart from the end menu goes back to the countdown and clears the recorder's data.
        Assert.Contains("Countdown: 3", Player.Do("click Restart"));
        Assert.Empty(RecordGameControl.recordGameControl.data);
        Player.Do("wait 4", "click Finish");
        Assert.Contains("[Choreograph]", Player.Do("click Home"));
        // This time there is no Buy step, because song 1 is already owned.
        Player.Do("click Choreograph", "click Create", "click Record 1", "click Go", "wait 4", "click Finish");
        Assert.Contains("Label: New routine", Player.Do("click Select Song"));
    }

    [Fact]
    public void RestartFromThePauseMenuDuringARecordingRestartsTheRecording()
    {
        Player.Start();
        BeginRecording();
        // A tap after the countdown adds one entry to the recorder's data.
        Player.Do("click Go", "wait 4", "tap 2");
        Assert.Single(RecordGameControl.recordGameControl.data);
        Player.Do("click Pause");
        // Restart keeps recording mode: the screen still offers Finish, it is not the watch
        // screen, the data is cleared, and LevelControl still has recording set.
        string screen = Player.Do("click Restart");
        Assert.Contains("Countdown: 3", screen);
        Assert.Contains("[Finish]", screen);
        Assert.DoesNotContain("Watching routine", screen);
        Assert.Empty(RecordGameControl.recordGameControl.data);
        Assert.True(LevelControl.levelControl.recording);
    }

    [Fact]
    public void WatchingARoutinePerformsItsMovesAndReturnsToTheList()
    {
        Player.Start();
        Record("Mine");
        Assert.True(LevelControl.levelControl.custom);
        Assert.Contains("Title: Watching routine", Player.Do("click Play", "click Go"));
        // Ten seconds gives both recorded moves time to play.
        Player.Do("wait 10");
        Assert.Equal(0, Player.Count<NoteControl>());
        AnimationControl dancer = PlayerControl.playerControl.animationControl;
        // Each recorded pad plays its matching dance, so pads 1 and 4 give Dance 1 and Dance 4.
        Assert.Equal(new[] { "Dance 1", "Dance 4" }, dancer.playedAnimations.Keys.Cast<string>().OrderBy(k => k));
        Assert.Contains(LightControl.lightControl.targetColor, new[] { Color.magenta, Color.yellow, Color.cyan, Color.red });
        Assert.Contains("Title: Watching routine", Player.Do("click Pause", "click Resume"));
        // Twenty more seconds end the watch and return to the list, titled with the routine's
        // name.
        Assert.Contains("Title: Mine", Player.Do("wait 20"));
        // song1's clip is replaced with a 45-second one before the routine is watched again. The
        // list is back within 44 seconds of Go.
        Player.Named("song1").GetComponent<Level>().song = Build.Clip("song1", 45f);
        Player.Do("click Back", "click Choreograph", "click Play", "click Go");
        Assert.Contains("Title: Mine", Player.Do("wait 44"));
    }

    [Fact]
    public void PauseMenuInAWatchLeavesForTheRoutineList()
    {
        Player.Start();
        Record("Mine");
        Player.Do("click Play", "click Go", "wait 5", "click Pause");
        // Restart during a watch stays in the watch, Select Level returns to the routine list, and
        // Home returns to the main menu.
        Assert.Contains("Title: Watching routine", Player.Do("click Restart"));
        Assert.Contains("Title: Mine", Player.Do("click Pause", "click Select Level"));
        Assert.Contains("[Choreograph]", Player.Do("click Play", "click Go", "click Pause", "click Home"));
    }

    [Fact]
    public void ShopPreviewAndYesNoBoxAnswerThroughTheirCalls()
    {
        Player.Start();
        // Builds a shop item with an Animation, a red Picture as child 0 and a Lock as child 1, so
        // the preview copy can be compared with it.
        GameObject item = Build.Ui("Hat", null);
        item.AddComponent<Animation>();
        Build.Raw("Picture", item.transform).color = Color.red;
        Build.Ui("Lock", item.transform);
        LockedControl.lockedControl.setItem(2, item.transform, "Hat", null);
        string shop = Player.Do("wait 0");
        Assert.Contains("Cost: 2", shop);
        Assert.Contains("[Unlock] [Cancel]", shop);
        Transform preview = LockedControl.lockedControl.previewObject.GetChild(0);
        // The preview hides the lock, shows the picture in white and has no Animation.
        Assert.False(preview.GetChild(1).gameObject.activeSelf);
        Assert.Equal(Color.white, preview.GetChild(0).GetComponent<UnityEngine.UI.RawImage>().color);
        Assert.Null(preview.GetComponent<Animation>());
        // Unlocking first fails for lack of funds. With 3 stars it succeeds, 3 minus the cost of 2
        // leaves 1, and the item's name becomes a PlayerPrefs key.
        Assert.Contains("> Not Enough Funds!", Player.Do("click Unlock"));
        GiveStars(3);
        Assert.Contains("> Purchased item!", Player.Do("click Unlock"));
        Assert.Equal(1, PlayerPrefs.GetInt("stars"));
        Assert.True(PlayerPrefs.HasKey("Hat"));
        Assert.DoesNotContain("[Unlock]", Player.Do("look"));

        // Yes sets answer to 1. A new showMessage resets it to -1, and No sets it to 0 and closes
        // the box.
        YesNoMessageBox.yesNoMessageBox.showMessage("Leave?", "Sure?");
        Assert.Contains("[Yes] [No]", Player.Do("look"));
        Player.Do("click Yes");
        Assert.Equal(1, YesNoMessageBox.yesNoMessageBox.answer);
        YesNoMessageBox.yesNoMessageBox.showMessage("Leave?", "Sure?");
        Assert.Equal(-1, YesNoMessageBox.yesNoMessageBox.answer);
        Assert.DoesNotContain("[Yes]", Player.Do("click No"));
        Assert.Equal(0, YesNoMessageBox.yesNoMessageBox.answer);
    }
}
