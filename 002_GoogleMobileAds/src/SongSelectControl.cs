/*
 * Runs the song selection screen. Start registers the static instance and hides the screen;
 * render(true) shows its children and rebuilds the list. spawnSongs destroys old rows, sizes the
 * scroll content, then adds one SongControl row per level in __Init__.init.levels. Each row
 * carries the scores read for the current GameControl difficulty, and a coming-soon row is added
 * last. Rows up to the stored progress index are shown unlocked.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic; // include Collections.Generic for doing lists

public class SongSelectControl : MonoBehaviour
{
    /// <summary>
    /// A static handle for other screens. It is set in Start, so it stays null until this object
    /// has started.
    /// </summary>
    public static SongSelectControl songSelectControl;

    public int currentProgress;

    public Transform songPrefab;
    public Transform songsComingSoonPrefab;
    public Transform songList;
    
    public float tabHeight;

    // Use this for initialization
    void Start()
    {
        songSelectControl = this;
        render(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void spawnSongs()
    {
        foreach (Transform child in songList)
        {
            // Destroy takes effect at the end of the frame, so the old rows are still children of
            // songList while the new ones are added.
            Destroy(child.gameObject);
        }

        // The progress key is suffixed with the difficulty, matching the currentProgress-0 to -2
        // keys that __Init__ writes. A missing key reads as 0, which unlocks only the first row.
        currentProgress = PlayerPrefs.GetInt("currentProgress-" + GameControl.gameControl.difficulty.ToString());
        int index = 0;
        float width = songPrefab.GetComponent<RectTransform>().sizeDelta.x;

        // One tab height per level plus one for the coming-soon row. With 10 levels and tabHeight
        // 100, the content is 1100 units tall.
        int height = Mathf.RoundToInt((__Init__.init.levels.Length + 1) * tabHeight);

        RectTransform songListRect = songList.GetComponent<RectTransform>();
        songListRect.sizeDelta = new Vector2(songList.GetComponent<RectTransform>().sizeDelta.x, height);

        // Moves the content back to its origin so a rebuilt list does not keep the previous scroll
        // offset.
        songList.localPosition = Vector3.zero;

        Transform songPrefabSpawn = null;

        foreach (Level s in __Init__.init.levels)
        {
            songPrefabSpawn = Instantiate(songPrefab);

            songPrefabSpawn.SetParent(songList);
            // Row centres step down from half a tab below the origin: with tabHeight 100, index 0
            // sits at -50 and index 1 at -150.
            songPrefabSpawn.localPosition = new Vector3(0, -index * tabHeight - tabHeight / 2, 0);
            // SetParent keeps the world scale by default, so the local scale is reset after
            // parenting.
            songPrefabSpawn.localScale = Vector3.one;

            //access prefab's control class
            SongControl songPrefabSpawnSongControl = songPrefabSpawn.GetComponent<SongControl>();

            songPrefabSpawnSongControl.level = s;

            songPrefabSpawnSongControl.artistName = s.artist;

            // readScore returns [stars, percentage, score]. A null result is replaced with three
            // zeros so the unboxing casts below have values.
            ArrayList returnedScores = __Init__.init.readScore(s.song.name, GameControl.gameControl.difficulty);

            if (returnedScores == null)
            {
                returnedScores = new ArrayList();
                returnedScores.Add(0);
                returnedScores.Add(0);
                returnedScores.Add(0);
            }

            songPrefabSpawnSongControl.stars = (int)returnedScores[0];
            songPrefabSpawnSongControl.percentage = (int)returnedScores[1];
            songPrefabSpawnSongControl.score = (int)returnedScores[2];

            songPrefabSpawnSongControl.songName = s.songName;
            songPrefabSpawnSongControl.setCredentials();

            // Rows 0 through the stored progress are unlocked, so progress 2 opens three songs.
            // The prefab's child 1 is hidden for those rows.
            if (index <= currentProgress)
            {
                songPrefabSpawn.GetChild(1).gameObject.SetActive(false);
            }

            RectTransform songPrefabSpawnRect = songPrefabSpawn.GetComponent<RectTransform>();
            songPrefabSpawnRect.sizeDelta = new Vector2(width, tabHeight);

            index++;
        }

        // The trailing row takes the slot after the last level, matching the extra tab counted in
        // the content height.
        songPrefabSpawn = Instantiate(songsComingSoonPrefab);

        songPrefabSpawn.SetParent(songList);
        songPrefabSpawn.localPosition = new Vector3(0, -index * tabHeight - tabHeight / 2, 0);
        songPrefabSpawn.localScale = Vector3.one;

        RectTransform comingSoonRect = songPrefabSpawn.GetComponent<RectTransform>();
        comingSoonRect.sizeDelta = new Vector2(width, tabHeight);
    }

    /// <summary>
    /// Showing also rebuilds the list, so every render(true) reloads progress and scores;
    /// render(false) only hides.
    /// </summary>
    public void render(bool ans)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(ans);
        }

        if (ans)
        {
            spawnSongs();
        }
    }
    /// <summary>
    /// Hides this screen, shows the character screen and hides the environment.
    /// </summary>
    public void back()
    {
        render(false);
        CharacterSelectControl.characterSelectControl.render(true);
        EnvironmentControl.environmentControl.render(false);
    }
}
