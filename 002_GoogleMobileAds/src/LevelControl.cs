/*
 * Runs one play session as a state machine in Update: a countdown that already spawns early notes,
 * song playback with timed spawning, a 3 second tail, and then a single hand-off to the end
 * screen. checkSpawn walks the Level's parallel arrays (noteTimes, button, noteLength) with one
 * cursor. In normal mode it puts note prefabs on one of two boards. In custom mode it plays dance
 * animations and light bursts instead. NoteControl updates notesHit, noteStreak and score and then
 * calls updateStreak. Restart and Stop reset the counters, the cursor and the boards. Nothing
 * advances while paused, which starts true.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelControl : MonoBehaviour
{
    /// <summary>
    /// Set in Start. NoteControl, LevelRecorder and MainMenuControl reach this controller through
    /// it.
    /// </summary>
    public static LevelControl levelControl;

    public AudioClip reached4SFX;
    public AudioClip beginSFX;
    public AudioClip failedSFX;
    public AudioClip songCompletedSFX;
    public AudioClip pointsTallySFX;

    public bool custom;
    public bool recording;

    /// <summary>
    /// The combo bar fill is noteStreak divided by this value. For example, a streak of 5 gives
    /// 0.5, and streaks above 10 give more than 1.
    /// </summary>
    public int maxCombo = 10;
    public int noteStreak;
    public int highestNoteStreak;

    /// <summary>
    /// 0 is the countdown, 1 the song, 2 the 3 second tail and 3 the one-frame end hand-off. 4
    /// matches no branch, so Update idles until loadData sets it back to 0.
    /// </summary>
    private int state;
    /// <summary>
    /// Seconds on the current clock. It is not reset between states 0 and 1, so note times and
    /// songLength are measured from Restart, countdown included.
    /// </summary>
    private float delta;
    private float delay = 4f;

    public int totalNotes;
    public int notesHit;

    public int score;

    /// <summary>
    /// Together with level.songOffset, this sets when the song starts in state 0.
    /// </summary>
    public float noteOffset = 2.6f;
    /// <summary>
    /// Starts true, so Update does nothing until Restart or Resume clears it.
    /// </summary>
    public bool paused = true;

    public  Level   level;
    public float     songLength;

    public Transform notificationPrefab;
    public string customSongName;

    public System.Collections.ArrayList data = new System.Collections.ArrayList();
    /// <summary>
    /// Cursor into the Level's note arrays. It advances by at most one note per frame and is reset
    /// by loadData.
    /// </summary>
    int index;

    public Transform but1;
    public Transform but2;
    public Transform but3;
    public Transform but4;
    public Transform but5;
    public Transform but6;

    public Transform tab1;
    public Transform tab2;
    public Transform tab3;
    public Transform tab4;
    public Transform tab5;
    public Transform tab6;

    public Transform note1;
    public Transform note2;
    public Transform note3;
    public Transform note4;
    public Transform note5;
    public Transform note6;

    public Transform board1;
    public Transform board2;

    public AudioClip[] narratorGreat;

    /// <summary>
    /// In custom mode an entry fires this many seconds after its note time, where normal mode uses
    /// 2 seconds.
    /// </summary>
    public float choreoOffset = 4.75f;

    public Text countDown;
    public Text noteStreakText;

    // Use this for initialization
    void Start()
    {
        // Registers this instance before loadData resets the session fields.
        levelControl = this;
        loadData();
        countDown.text = string.Empty;
    }

    // Update is called once per frame
    void Update()
    {
        noteStreakText.text = noteStreak.ToString();

        if (!paused)
        {
            if (state == 0)
            {
                // The count shows 3.4 minus delta with no decimals. At delta 0.2 it shows "3"
                // (3.2), at 1.5 it shows "2" (1.9), and it goes blank once delta passes 3.4.
                if ((3.0f - delta + 0.4f) > 0)
                {
                    countDown.text = (3.0f - delta + 0.4f).ToString("F0");
                }
                else
                {
                    countDown.text = string.Empty;
                }
                delta += Time.deltaTime;
                // Spawning runs during the countdown so that notes with small times appear before
                // the music starts.
                checkSpawn();
                // With songOffset 0, the song starts once delta passes 2.6 + 2 = 4.6 s. The +2
                // matches the +2 added to note times in checkSpawn.
                if (delta > noteOffset - level.songOffset + 2f)
                {
                    playSong(level.song);
                    countDown.text = string.Empty;
                    state++;
                }
            }
            else if (state == 1)
            {
                delta += Time.deltaTime;
                // Spawning continues until the clock passes the clip length. In custom mode it
                // also stops at 40 seconds.
                if (delta <= songLength && !(levelControl.custom && delta >= 40.0f))
                {
                    checkSpawn();
                }
                else
                {
                    // delta is reset here so that state 2 times a fresh 3 second tail.
                    state++;
                    delta = 0.0f;
                    print("No More Notes!");
                }
            }
            else if (state == 2)
            {
                delta += Time.deltaTime;
                if (delta > 3.0f)
                {
                    delta = 0.0f;
                    state++;
                }
            }
            else if (state == 3)
            {
                // Runs for a single frame, because state++ at the end moves to the idle state 4.
                if (custom)
                {
                    ChoreographyListSelect.choreographyListSelect.render(true);
                }
                else
                {
                    EndMenuControl.endMenuControl.render(true);
                    // Copies the session results into the end menu before its stars are reset and
                    // the points-tally sound plays.
                    EndMenuControl.endMenuControl.stars = ScoreControl.scoreControl.stars;
                    EndMenuControl.endMenuControl.notesHit = notesHit;
                    EndMenuControl.endMenuControl.totalNotes = totalNotes;
                    EndMenuControl.endMenuControl.score = score;
                    EndMenuControl.endMenuControl.state = 0;
                    EndMenuControl.endMenuControl.delta = 0f;
                    EndMenuControl.endMenuControl.highestStreak = highestNoteStreak;
                    EndMenuControl.endMenuControl.resetStars();
                    PlaySFX.playSFX.PlayAudioClip(levelControl.pointsTallySFX, false, transform, false);
                    UIDJBoardControl.uIDJBoardControl.render(false);
                    GameUIControl.gameUIControl.render(false);
                }
                GameControl.gameControl.gameOver();
                GameControl.gameControl.stopGame();
                state++;
            }
        }
    }

    public void setDanceMoves()
    {
        tab1.GetComponent<Tab>().move = GameControl.gameControl.Tab1;
        tab2.GetComponent<Tab>().move = GameControl.gameControl.Tab2;
        tab3.GetComponent<Tab>().move = GameControl.gameControl.Tab3;
        tab4.GetComponent<Tab>().move = GameControl.gameControl.Tab4;
        tab5.GetComponent<Tab>().move = GameControl.gameControl.Tab5;
        tab6.GetComponent<Tab>().move = GameControl.gameControl.Tab6;
    }

    public void updateStreak()
    {
        // Also called with a streak of 0 after a miss or a Restart, which empties the combo bar.
        ComboBarControl.comboBarControl.percentage = (float)noteStreak / (float)maxCombo;
        if (noteStreak > highestNoteStreak)
        {
            highestNoteStreak = noteStreak;
        }
        // Without this guard a streak of 0 would trigger a notification, because 0 % 100 == 0.
        if (noteStreak != 0)
        {
            if (noteStreak == 25)
            {
                spawnNotification(noteStreak.ToString() + " Dance Streak!");
                // narratorGreat must not be empty. The integer Random.Range excludes its upper
                // bound, so any index it picks is valid.
                PlaySFX.playSFX.PlayAudioClip(narratorGreat[Random.Range(0, narratorGreat.Length)], false, transform, false);
            }
            else if (noteStreak == 50)
            {
                spawnNotification(noteStreak.ToString() + " Dance Streak!");
                PlaySFX.playSFX.PlayAudioClip(narratorGreat[Random.Range(0, narratorGreat.Length)], false, transform, false);
            }
            else if (isDivisible(noteStreak, 100))
            {
                spawnNotification(noteStreak.ToString() + " Dance Streak!");
                PlaySFX.playSFX.PlayAudioClip(narratorGreat[Random.Range(0, narratorGreat.Length)], false, transform, false);
            }
        }
    }

    public bool isDivisible(int x, int n)
    {

        // Throws DivideByZeroException when n is 0.
        return (x % n) == 0;

    }

    public void spawnNotification(string text)
    {
        // The notification is centred on this object and destroyed after 2 seconds.
        Transform temp = Instantiate(notificationPrefab);
        temp.GetComponent<Text>().text = text;
        temp.SetParent(transform);
        temp.localPosition = new Vector3(0f, 0f, 0f);
        Destroy(temp.gameObject, 2f);
    }

    void playSong(AudioClip song)
    {
        PlayMusic.playMusic.ChangeAudioClip(song);
    }

    void loadData()
    {
        // Resets only the cursor, the clock, the state and totalNotes. The other counters are
        // cleared by Restart and Stop.
        index = 0;
        delta = 0.0f;
        state = 0;
        totalNotes = 0;
    }

    public void Restart()
    {
        // The difficulty is applied first, because setStarScore and songLength below read the
        // level's arrays and song.
        level.setDifficulty(GameControl.gameControl.difficulty);

        PlaySFX.playSFX.PlayAudioClip(beginSFX, false, transform, false);
        score = 0;
        setDanceMoves();

        paused = false;

        PlayMusic.playMusic.stop();

        loadData();
        clearBoard();

        levelControl.notesHit = 0;
        notesHit = 0;
        highestNoteStreak = 0;
        noteStreak = 0;
        // Called with a streak of 0, this clears the combo bar and raises no notification.
        updateStreak();
        setStarScore();
        songLength = level.song.length;
        delta = 0.0f;
        ComboBarControl.comboBarControl.multiplier = 0;
    }


    public void Pause()
    {
        paused = true;		//pause the game and scene
        PlayMusic.playMusic.music.Pause();
    }

    public void Resume()
    {
        paused = false;
        PlayMusic.playMusic.music.Play();
    }

    /// <summary>
    /// Resets the session like Restart, but it stays paused, plays no start sound and leaves the
    /// combo bar as it is.
    /// </summary>
    public void Stop()
    {
        level.setDifficulty(GameControl.gameControl.difficulty);
        paused = true;
        score = 0;
        setDanceMoves();

        PlayMusic.playMusic.stop();

        loadData();
        clearBoard();
        notesHit = 0;
        highestNoteStreak = 0;
        noteStreak = 0;
        setStarScore();
        songLength = level.song.length;
        delta = 0.0f;
        ComboBarControl.comboBarControl.multiplier = 0;
    }

    void setStarScore()
    {
        // Rounds 90% of 400 points per note. For example, 50 notes give round(400 × 50 × 0.9) =
        // 18000.
        ScoreControl.scoreControl.maxScore = Mathf.RoundToInt((400 * level.button.Length) * 0.9f);
    }

    void clearBoard()
    {
        // Children tagged "Tab" are kept and every spawned note is removed. Unity defers Destroy,
        // so destroying inside the loop does not disturb the iteration.
        foreach (Transform child in board1)
        {
            //to not destroy tabs
            if (child.tag != "Tab")
            {
                GameObject.Destroy(child.gameObject);
            }
        }
        foreach (Transform child in board2)
        {
            //to not destroy tabs
            if (child.tag != "Tab")
            {
                GameObject.Destroy(child.gameObject);
            }
        }
    }

    void checkSpawn()
    {
        if (!custom)
        {
            // Spawns at most one note per frame. Notes that fall due in the same frame come out on
            // consecutive frames.
            if (index < level.noteTimes.Length && delta >= level.noteTimes[index] + 2f)
            {
                totalNotes++;
                // Buttons 1–3 go to board1 and 4–6 to board2. Any other value still counts in
                // totalNotes but spawns nothing.
                if (level.button[index] == 1)
                {
                    setNoteStatistics(note1, board1, level.noteLength[index], tab1);
                }
                else if (level.button[index] == 2)
                {
                    setNoteStatistics(note2, board1, level.noteLength[index], tab2);
                }
                else if (level.button[index] == 3)
                {
                    setNoteStatistics(note3, board1, level.noteLength[index], tab3);
                }
                else if (level.button[index] == 4)
                {
                    setNoteStatistics(note4, board2, level.noteLength[index], tab4);
                }
                else if (level.button[index] == 5)
                {
                    setNoteStatistics(note5, board2, level.noteLength[index], tab5);
                }
                else if (level.button[index] == 6)
                {
                    setNoteStatistics(note6, board2, level.noteLength[index], tab6);
                }
                index++;
            }

        }
        else
        {
            if (index < level.noteTimes.Length && delta >= level.noteTimes[index] + choreoOffset)
            {
                PlayerControl.playerControl.playAnimation(level.button[index]);
                // Each of the four colours covers a quarter of the [0, 1] range.
                float rand = Random.Range(0f, 1f);
                if (rand <= 0.25f)
                {
                    LightControl.lightControl.shoot(20f, Color.magenta);
                }
                else if (rand <= 0.5f)
                {
                    LightControl.lightControl.shoot(20f, Color.yellow);
                }
                else if (rand <= 0.75f)
                {
                    LightControl.lightControl.shoot(20f, Color.cyan);
                }
                else if (rand <= 1f)
                {
                    LightControl.lightControl.shoot(20f, Color.red);
                }
                index++;
            }
        }
    }

    void setNoteStatistics(Transform note, Transform parent, float length, Transform tab)
    {
        // The new note starts at the board's origin with unit scale, and its rotation depends on
        // which pad it is on.
        Transform temp = Instantiate(note);
        temp.SetParent(parent);
        temp.localScale = Vector3.one;
        temp.localPosition = Vector3.zero;

        // Pads are told apart by the parent's name, so renaming "Pad Right" changes the start
        // angle of its notes.
        if (parent.name == "Pad Right")
        {
            temp.localRotation = Quaternion.Euler(new Vector3(0, 0, 50));

        }
        else
        {
            temp.localRotation = Quaternion.Euler(new Vector3(0, 0, -100));

        }
        // Turns off the trail on the first grandchild when the note spawns. Its path to the
        // grandchild is fixed.
        temp.GetChild(0).GetChild(0).GetComponent<TrailRenderer>().enabled = false;
        temp.GetComponent<NoteControl>().tab = tab;
        // NoteControl uses the tab for hit detection and the length for light shots.
        temp.GetComponent<NoteControl>().length = length;
    }

    void buttonDown(Transform button)
    {
        button.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        button.GetComponent<Image>().color = Color.red;
    }

    void buttonUp(Transform button)
    {
        button.localScale = Vector3.one;
        button.GetComponent<Image>().color = Color.white;
    }
}
