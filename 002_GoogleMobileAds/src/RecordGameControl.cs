/*
 * Records a custom choreography while a song plays. restart resets the recorder, and then Update
 * runs a state machine. State 0 counts down and state 1 plays the song and logs each pressed tab
 * as a move and time pair. State 2 turns the log into the noteTimes and button arrays and hands
 * over to RecordEndMenu, and state 3 idles. The song plays through PlayMusic's shared AudioSource,
 * so pausing or finishing here pauses that source.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class RecordGameControl : MonoBehaviour {
    public static RecordGameControl recordGameControl;
    public bool renderOnStart;
    /// <summary>
    /// 0 countdown, 1 recording, 2 build results, 3 done; finish jumps straight to 2.
    /// </summary>
    private int state;
    /// <summary>
    /// Seconds spent in the current state; it is reset to 0 when the song starts, so recorded times
    /// are measured from the song's start.
    /// </summary>
    private float delta;
    /// <summary>
    /// Each element is an ArrayList holding a boxed int move number and a boxed float time, added
    /// by recordKey.
    /// </summary>
    public ArrayList data = new ArrayList();
    /// <summary>
    /// Filled in state 2 in the order of data: noteTimes[i] and button[i] describe the same press.
    /// </summary>
    public float[] noteTimes;
    public int[] button;
    public Text countDown;
    public AudioClip song;
    public float delay = 3;
    public Tab tab1;
    public Tab tab2;
    public Tab tab3;
    public Tab tab4;
    public Tab tab5;
    public Tab tab6;
    public Transform note1;
    public Transform note2;
    public Transform note3;
    public Transform note4;
    public Transform note5;
    public Transform note6;
    public Transform leftBoard;
    public Transform rightBoard;
    public bool rendering;
    public bool paused;
    public Image progressBar;
    public float songLength;
    // Use this for initialization
    void Start () {
        recordGameControl = this;
        render(renderOnStart);
    }
	
	// Update is called once per frame
	void Update () {
	    if(rendering) {
            if(state == 0){
                delta += Time.deltaTime;
                progressBar.fillAmount = 0f;
                // Rounded to whole seconds after adding 0.4: delta 0 shows 3 (3.4), delta 1.0
                // shows 2 (2.4), and delta 2.7 shows 1 (0.7); the 3 is fixed and does not follow
                // delay.
                countDown.text = (3 - delta + 0.4f).ToString("F0");
                // With delay 3, the song starts on the first frame after three seconds.
                if(delta > delay){
                    countDown.text = string.Empty;
                    delta = 0;
                    playSong();
                    state++;
                }
            } else if (state == 1) {
                delta += Time.deltaTime;
                // Fraction of the song elapsed, so 30 s into a 120 s clip fills a quarter of the
                // bar.
                progressBar.fillAmount = delta / songLength;
                checkKeys();
                // Recording ends once the music source is no longer playing.
                if(!PlayMusic.playMusic.music.isPlaying){
                    state++;
                }
            } else if (state == 2) {
                noteTimes = new float[data.Count];
                button = new int[data.Count];
                int counter = 0;
                foreach(ArrayList val in data){
                    // The casts unbox the values stored by recordKey, so those values must stay an
                    // int and a float.
                    noteTimes.SetValue((float)val[1],counter);
                    button.SetValue((int)val[0],counter);
                    counter++;
                }
                RecordEndMenu.recordEndMenu.render(true);
                UIDJBoardControl.uIDJBoardControl.render(false);
                recordGameControl.render(false);
                // Returns to looping menu song 0; state then moves to 3, so this block runs once.
                PlayMusic.playMusic.ChangeSong(0, true);
                state++;
            }
        }
	}

    /// <summary>
    /// Ends recording early; the next Update with rendering on builds the arrays and shows the end
    /// menu.
    /// </summary>
    public void finish() {
        state = 2;
        paused = true;
        PlayMusic.playMusic.music.Pause();
    }

    private void playSong () {
        PlayMusic.playMusic.ChangeAudioClip(song);
    }

    /// <summary>
    /// Prepares a fresh take from LevelControl's level: it clears the log, restarts at the
    /// countdown, sets recording mode and removes notes left on the boards.
    /// </summary>
    public void restart () {
        songLength = LevelControl.levelControl.level.song.length;
        PlaySFX.playSFX.PlayAudioClip(LevelControl.levelControl.beginSFX,false,transform,false);
        state = 0;
        delta = 0;
        data = new ArrayList();
        song = LevelControl.levelControl.level.song;
        paused = false;
        LevelControl.levelControl.recording = true;
        clearBoard();
    }

    public void pause () {
        paused = true;
        PlayMusic.playMusic.music.Pause();
    }

    public void resume () {
        paused = false;
        PlayMusic.playMusic.music.Play();
    }

    /// <summary>
    /// Each tab whose state is 1 logs its move, spawns a note on its board (tabs 1-3 left, 4-6
    /// right) and plays the move on the dancers; several tabs can fire in the same frame.
    /// </summary>
    public void checkKeys () {
        if(tab1.state == 1){
            recordKey(GameControl.gameControl.Tab1);
            setNoteStatistics(note1,leftBoard);
            PlayerControl.playerControl.playAnimation(GameControl.gameControl.Tab1);
        }
        if(tab2.state == 1){
            recordKey(GameControl.gameControl.Tab2);
            setNoteStatistics(note2, leftBoard);
            PlayerControl.playerControl.playAnimation(GameControl.gameControl.Tab2);
        }
        if(tab3.state == 1){
            recordKey(GameControl.gameControl.Tab3);
            setNoteStatistics(note3,leftBoard);
            PlayerControl.playerControl.playAnimation(GameControl.gameControl.Tab3);
        }
        if(tab4.state == 1){
            recordKey(GameControl.gameControl.Tab4);
            setNoteStatistics(note4,rightBoard);
            PlayerControl.playerControl.playAnimation(GameControl.gameControl.Tab4);
        }
        if(tab5.state == 1){
            recordKey(GameControl.gameControl.Tab5);
            setNoteStatistics(note5,rightBoard);
            PlayerControl.playerControl.playAnimation(GameControl.gameControl.Tab5);
        }
        if(tab6.state == 1){
            recordKey(GameControl.gameControl.Tab6);
            setNoteStatistics(note6,rightBoard);
            PlayerControl.playerControl.playAnimation(GameControl.gameControl.Tab6);
        }
    }

    public void recordKey (int num) {
        // At this point delta is the number of seconds since the song began.
        data.Add(new ArrayList{num, delta});
    }

    private void setNoteStatistics (Transform note, Transform parent) {
        //Asssign values to note
        Transform newNote = Instantiate(note);
        newNote.SetParent(parent);
        newNote.localScale = Vector3.one;
        newNote.localPosition = Vector3.zero;
        newNote.localRotation = Quaternion.Euler(Vector3.zero);
        // Spawned notes have their trail switched off; the TrailRenderer sits on the first child
        // of the note's first child.
        newNote.GetChild(0).GetChild(0).GetComponent<TrailRenderer>().enabled = false;
    }

    /// <summary>
    /// Removes every child without the Tab tag, meaning the spawned notes; Unity defers Destroy to
    /// the end of the frame, so the enumeration is not disturbed.
    /// </summary>
    private void clearBoard () {
        foreach (Transform child in leftBoard) {
            if (child.tag != "Tab") {
                Destroy(child.gameObject);
            }
        }
        foreach (Transform child in rightBoard) {
            if (child.tag != "Tab") {
                Destroy(child.gameObject);
            }
        }
    }

    /// <summary>
    /// rendering is what lets Update advance through the states.
    /// </summary>
    public void render(bool ans){
        foreach (Transform child in gameObject.transform) {
            child.gameObject.SetActive(ans);
        }
        rendering = ans;
    }
}
