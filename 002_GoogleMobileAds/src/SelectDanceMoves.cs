/*
 * Screen where the player drags move tokens into the DJ board's slots with the mouse. Update turns
 * the left button into press, hold and release states. It picks up the nearest token on press and
 * makes it follow the cursor while held. On release it drops the token into the nearest slot,
 * swapping out any token already there, or returns it to where it came from. After each drop,
 * checkStartButton copies the slotted icons into GameControl and shows the start button once every
 * slot is filled.
 */
using UnityEngine;

public class SelectDanceMoves : MonoBehaviour {
    public static SelectDanceMoves selectDanceMoves;
    public bool renderOnStart;
    public Transform[] slots;
    /// <summary>
    /// Fraction of screen width used as the pick-up and drop distance in pixels: 0.1 on a
    /// 1080-pixel-wide screen allows 108 pixels.
    /// </summary>
    public float grabRadius = 0.1f;
    public Transform selected;
    public Transform selectedParent;
    public Transform draggingSlot;
    public Transform djBoardMoves;
    public Transform[] tokens;
    public bool dragging;
    /// <summary>
    /// 0 idle, 1 pressed this frame, 2 held, 3 released this frame; see returnState.
    /// </summary>
    public int mouseState;
    public Transform startButton;
    public bool rendered;
    /// <summary>
    /// Decides what startGame does; PlaySong clears it.
    /// </summary>
    public bool recording;
	// Use this for initialization
	void Start () {
        selectDanceMoves = this;
        render(renderOnStart);
        checkStartButton();
	}

    void Update () {
        if (rendered) {
            checkMouse();
            checkDragging();
            if (mouseState == 1 && !selected) {
                selected = checkClosestObjectInList(tokens, grabRadius*Screen.width);
                if(selected){
                    selectedParent = selected.parent;
                    // The token is reparented under draggingSlot while dragging, and its original
                    // parent is kept so it can go back.
                    selected.SetParent(draggingSlot);
                }
            } else if (mouseState == 2 && selected) {
                // The token's position is set straight to the cursor's screen coordinates.
                selected.position = Input.mousePosition;
            } else if (mouseState == 3 && selected) {
                Transform target = checkClosestObjectInList(slots, grabRadius*Screen.width);
                if (target) {
                    // When the slot already holds a token, that token is sent to where the dragged
                    // one came from, so the two swap.
                    if (target.childCount > 0) {
                        Transform other = target.GetChild(0);
                        other.SetParent(selectedParent);
                        setTab(other);
                    }
                    // The closest slot is looked up again; the mouse has not moved since the first
                    // lookup, so it is the same target.
                    selected.SetParent(checkClosestObjectInList(slots, grabRadius*Screen.width));
                    setTab(selected);
                } else {
                    selected.SetParent(selectedParent);
                    setTab(selected);
                }
                // Cleared so the next press can pick up a new token.
                selected = null;
                selectedParent = null;
                checkStartButton();
            }
        }
    }

    private void setTab (Transform tab) {
        tab.localPosition = Vector3.zero;
        tab.localScale = Vector3.one;
    }

    private void checkDragging () {
        if(selected){
            dragging = true;
        } else {
            dragging = false;
        }
    }

    /// <summary>
    /// Returns the item nearest the cursor among those within radius, or null when none is that
    /// close or the list is empty.
    /// </summary>
    private Transform checkClosestObjectInList(Transform[] list, float radius){
        float closestDist = Mathf.Infinity;
        Transform closestToMouse = null;
        foreach (Transform go in list){
            float distanceToMouse = Vector3.Distance(Input.mousePosition, go.position);
            if(distanceToMouse < closestDist)
            {
                if(distanceToMouse <= radius){
                    closestDist = distanceToMouse;
                    closestToMouse = go;
                }
            }
        }
        return closestToMouse;
    }

    public void back () {
        selectDanceMoves.render(false);
        if(LevelControl.levelControl.recording){
            ChoreographyListSelect.choreographyListSelect.render(true);
        } else if(LevelControl.levelControl.custom){
            CharacterSelectControl.characterSelectControl.render(true);
        } else {
            SongSelectControl.songSelectControl.render(true);
        }
    }

    public void startGame () {
        // Uses this component's recording flag, not LevelControl's.
        if(!recording){
            selectDanceMoves.render(false);
            GameControl.gameControl.startGame();
        } else {
            selectDanceMoves.render(false);
            // The recorder is shown before restart so its Update runs the countdown; the menu
            // music is stopped before garbage collection is forced.
            UIDJBoardControl.uIDJBoardControl.render(true);
            RecordGameControl.recordGameControl.render(true);
            RecordGameControl.recordGameControl.restart();
            PlayMusic.playMusic.stop();
            RemoveGarbage.removeGarbage();
            EnvironmentControl.environmentControl.render(true);
        }
    }

    /// <summary>
    /// Child order under djBoardMoves gives the index into moveIcons; one empty slot keeps the
    /// start button hidden, but icons from the filled slots are still copied.
    /// </summary>
    public void checkStartButton () {
        bool start = true;
        int counter = 0;
        foreach (Transform child in djBoardMoves) {
            if(child.childCount == 0){
                start = false;
            } else {
                GameControl.gameControl.moveIcons[counter] = child.GetChild(0).GetChild(0).GetComponent<UnityEngine.UI.RawImage>().texture;
            }
            counter++;
        }
        if(start){
            startButton.gameObject.SetActive(true);
        } else {
            startButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Unlike checkClosestObjectInList, no radius applies: this returns the first child of the
    /// nearest child of parent that has children, or null.
    /// </summary>
    private Transform checkClosestMove(Transform parent){
        float closestDist = Mathf.Infinity;
        Transform closestToMouse = null;
        foreach (Transform go in parent) {
            float distanceToMouse = Vector3.Distance(Input.mousePosition, go.position);
            if(distanceToMouse < closestDist && go.childCount > 0)
            {
                closestDist = distanceToMouse;
                closestToMouse = go.GetChild(0);
            }
        }
        return closestToMouse;
    }

    public void render(bool ans){
        foreach(Transform child in transform){
            child.gameObject.SetActive(ans);
        }
        rendered = ans;
    }

    private void checkMouse () {
        mouseState = returnState(Input.GetMouseButton(0), mouseState);
    }

    /// <summary>
    /// A button held for two frames and then released for two frames gives the states 1, 2, 3, 0.
    /// </summary>
    private int returnState(bool action, int state){
        if(action && state == 0){
            state = 1;
        } else if(action && (state == 1 || state == 2)){
            state = 2;
        } else if (!action && (state == 1 || state == 2)) {
            state = 3;
        } else if (!action && (state == 3 || state == 0)) {
            state = 0;
        }
        return state;
    }
}
