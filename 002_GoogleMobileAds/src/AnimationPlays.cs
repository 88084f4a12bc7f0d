/*
 * Works out a dance's point strength from how many times it has been played.
 */
using UnityEngine;

public class AnimationPlays : MonoBehaviour
{
    public int animationNum;
    public int plays;
    public int pointStrength = 1000;

    // Use this for initialization
    void OnEnable()
    {
        // The object name must be "Dance " followed by an integer, e.g. "Dance 3" gives 3. Any
        // other name makes int.Parse throw.
        animationNum = int.Parse(transform.name.Replace("Dance ", string.Empty));
        plays = 0;
    }

    public void addNum()
    {
        // Counts a play only while no one-shot timer is running. Integer division gives 1000, 500,
        // 333 for plays 1 to 3.
        if (AnimationControl.animationControl.animationTime == 0)
        {
            plays++;
            GameControl.gameControl.pointStrength = pointStrength / plays;
        }
    }
}
