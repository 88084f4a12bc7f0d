/*
 * Sets up saved progress and keeps scores, all in PlayerPrefs. OnEnable publishes the static
 * instance. In test mode it wipes prefs and unlocks every level. Otherwise it wipes everything
 * when version rises, then seeds stars, three progress keys and an empty custom-song table. Scores
 * live under the song name as a pickled Hashtable keyed by difficulty text, each value an
 * ArrayList of stars, percentage and score. Custom songs share one pickled table under
 * customSongs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class __Init__ : MonoBehaviour
{
    public static __Init__ init;

    public bool initialized = false;
    public bool bot;
    public bool test;

    public Level[] levels;
    public Transform[] characters;
    public float version = 1.0f;

    // Use this for initialization
    void OnEnable()
    {
        init = this;

        if (test)
        {
            testMode();
        }
        else
        {
            if (!PlayerPrefs.HasKey("version"))
            {
                PlayerPrefs.SetFloat("version", version);
            }
            else
            {
                // DeleteAll runs after the new version is written, so the version key is wiped too
                // and only rewritten on the next enable. Example: a stored 1.0 with the field at
                // 1.1 clears all saved data once.
                if (version > PlayerPrefs.GetFloat("version"))
                {
                    PlayerPrefs.SetFloat("version", version);
                    PlayerPrefs.DeleteAll();
                }
            }

            if (!PlayerPrefs.HasKey("stars"))
            {
                PlayerPrefs.SetInt("stars", 0);
            }

            // Only currentProgress-0 is checked. Its absence triggers writing all three difficulty
            // keys and the empty custom table together.
            if (!PlayerPrefs.HasKey("currentProgress-0"))
            {
                PlayerPrefs.SetInt("currentProgress-0", 0);
                PlayerPrefs.SetInt("currentProgress-1", 0);
                PlayerPrefs.SetInt("currentProgress-2", 0);

                Hashtable customSongs = new Hashtable();

                // Seeding the table here lets saveCustomSong and removeCustomSong load it without
                // checking for a missing key.
                PlayerPrefs.SetString("customSongs", EVDARIA.pickle.dumps(customSongs));
            }
        }

        initialized = true;
    }

    public void testMode()
    {
        PlayerPrefs.DeleteAll();

        PlayerPrefs.SetFloat("version", version);

        if (!PlayerPrefs.HasKey("stars"))
        {
            PlayerPrefs.SetInt("stars", 0);
        }
        // levels.Length - 1 is the last row index, and SongSelectControl unlocks rows with index
        // <= progress, so every level opens.
        PlayerPrefs.SetInt("currentProgress-0", levels.Length - 1);
        PlayerPrefs.SetInt("currentProgress-1", levels.Length - 1);
        PlayerPrefs.SetInt("currentProgress-2", levels.Length - 1);

        PlayerPrefs.SetString("customSongs", EVDARIA.pickle.dumps(new Hashtable()));
    }

    /// <summary>
    /// Returns [stars, percentage, score] for one difficulty, or three zeros when the song has no
    /// saved table or no entry for that difficulty. The difficulty is looked up by its decimal
    /// text, for example 1 becomes "1".
    /// </summary>
    public ArrayList readScore(string songName, int difficulty)
    {
        //0 => stars
        //1 => percentage
        //2 => score
        ArrayList returned = new ArrayList();
        if (PlayerPrefs.HasKey(songName))
        {
            // Loading goes through pickle's type binder, so a saved table may hold only the listed
            // types.
            Hashtable loadHT = EVDARIA.pickle.loads(PlayerPrefs.GetString(songName));
            returned = (ArrayList)loadHT[difficulty.ToString()];
            if (returned == null)
            {
                returned = new ArrayList();
                returned.Add(0);
                returned.Add(0);
                returned.Add(0);
            }
        }
        else
        {
            returned = new ArrayList();
            returned.Add(0);
            returned.Add(0);
            returned.Add(0);
        }

        return returned;
    }

    public void addStars(int amount)
    {
        // A missing key reads as 0. The amount is added with no bounds check, so a negative amount
        // can take the total below zero.
        PlayerPrefs.SetInt("stars", PlayerPrefs.GetInt("stars") + amount);
    }

    public void saveScore(string songName, int difficulty, int stars, int percentage, int score)
    {

        // An existing table is loaded first so saving one difficulty keeps the others. The entry
        // is overwritten, not compared with an earlier best.
        Hashtable saveHT = new Hashtable();
        if (PlayerPrefs.HasKey(songName))
        {
            saveHT = EVDARIA.pickle.loads(PlayerPrefs.GetString(songName));
        }

        saveHT[difficulty.ToString()] = new ArrayList { stars, percentage, score };

        PlayerPrefs.SetString(songName, EVDARIA.pickle.dumps(saveHT));
        print("Saved Score: " + songName);
    }

    public void saveCustomSong(string customSongName, string songName, int[] buttons, float[] times)
    {

        // Entries are keyed by custom name and hold [song name, int[] buttons, float[] times].
        // Both array types are on pickle's allowed list, so the table reloads.
        Hashtable ht = EVDARIA.pickle.loads(PlayerPrefs.GetString("customSongs"));
        ht[customSongName] = new ArrayList { songName, buttons, times };
        PlayerPrefs.SetString("customSongs", EVDARIA.pickle.dumps(ht));

    }
    public void removeCustomSong(string customSongName)
    {

        Hashtable ht = EVDARIA.pickle.loads(PlayerPrefs.GetString("customSongs"));
        ht.Remove(customSongName);
        PlayerPrefs.SetString("customSongs", EVDARIA.pickle.dumps(ht));

        // Also deletes any key named after the custom song, which is where saveScore would keep
        // scores saved under that name.
        PlayerPrefs.DeleteKey(customSongName);
    }

    /// <summary>
    /// Matches the AudioClip's asset name, not Level.songName. The first match wins, and the result
    /// is null when no level matches.
    /// </summary>
    public AudioClip retrieveSongByName(string songName)
    {
        AudioClip requestedAudio = null;
        foreach (Level s in levels)
        {
            if (s.song.name == songName)
            {
                requestedAudio = s.song;
                break;
            }
        }
        return requestedAudio;
    }
}
