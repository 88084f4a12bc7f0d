/*
 * Runs a spawned note on a pad while play is not paused. The note spins about z and is judged
 * against its tab. A hit happens when the tab is in state 1, the note's first child is within
 * 0.045 units of the tab and fewer than deadZone seconds have passed. In bot mode a distance under
 * 0.03 is enough. A hit raises LevelControl's counters and score, fires a light, an explosion and
 * the tab's dance move, and then destroys the note. A note still unhit after deadZone seconds
 * clears the streak, shakes the camera, plays the fail sound, flashes the tab red and destroys
 * itself.
 */
using UnityEngine;

public class NoteControl : MonoBehaviour
{
    public Transform tab;

    public float distance;
    /// <summary>
    /// Set by LevelControl when the note spawns and passed on to the light shots.
    /// </summary>
    public float length;
    /// <summary>
    /// Seconds this note has been alive, counted only while play is not paused.
    /// </summary>
    private float delta;

    /// <summary>
    /// Degrees per second of rotation about the local z axis.
    /// </summary>
    public float speed = 1f;
    public float deadZone = 4.0f;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (!LevelControl.levelControl.paused)
        {
            delta += Time.deltaTime;

            //rotation calc
            transform.Rotate(new Vector3(0f, 0f, speed * Time.deltaTime));
            distance = Vector3.Distance(tab.position, transform.GetChild(0).position);
            // The bot test has no deadZone check and is tested before the miss branch.
            if ((tab.GetComponent<Tab>().state == 1 && distance < 0.045f && delta < deadZone)
                || (__Init__.init.bot && distance < 0.03f))
            {
                LevelControl.levelControl.notesHit++;
                LevelControl.levelControl.noteStreak++;
                LevelControl.levelControl.updateStreak();
                //100 for every point milestone
                LevelControl.levelControl.score += 100 * ComboBarControl.comboBarControl.multiplier;
                Tab tempTab = tab.GetComponent<Tab>();

                LightControl.lightControl.shoot(length, tab.GetComponent<UnityEngine.UI.RawImage>().color);

                //explosions
                Transform temp = Instantiate(GameControl.gameControl.explosionPrefab);
                // The explosion is destroyed 0.5 s later and sits on the tab with no local offset
                // or rotation.
                Destroy(temp.gameObject, 0.5f);
                temp.SetParent(tab);
                temp.localScale = Vector3.one;
                temp.localPosition = Vector3.zero;
                temp.localRotation = Quaternion.Euler(Vector3.zero);

                PlayerControl.playerControl.playAnimation(tempTab.move);
                Destroy(gameObject);
            }
            else if (delta > deadZone)
            {
                LevelControl.levelControl.noteStreak = 0;
                LevelControl.levelControl.updateStreak();
                CameraShake.cameraShake.StartShake();
                PlaySFX.playSFX.PlayAudioClip(LevelControl.levelControl.failedSFX, false, transform, false);
                tab.GetComponent<Tab>().lc.shoot(length, Color.red);
                Destroy(gameObject);
            }
        }
    }
}
