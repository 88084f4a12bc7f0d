/*
 * Loads "Main Scene" asynchronously and shows progress in a percent label and a bar whose width
 * runs from minWidth to maxWidth. The displayed value is the load progress plus 0.1. For example,
 * progress 0.5 shows 60% and sets the bar to minWidth + 0.6 × (maxWidth − minWidth).
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class LoadScreenControl : MonoBehaviour
{
    public Text loadingText;
    public RectTransform fill;
    public float minWidth;
    public float maxWidth;
    int loadProgress;

    // Use this for initialization
    void Start()
    {
        StartCoroutine("beginLoad");
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Runs one loop step per frame until the operation reports isDone.
    /// </summary>
    IEnumerator beginLoad()
    {
        //adding 10% to loading time
        setParameters(0.1f);

        AsyncOperation Async = Application.LoadLevelAsync("Main Scene");
        while (!Async.isDone)
        {
            loadProgress = Mathf.RoundToInt(Async.progress * 100);
            setParameters(Async.progress + 0.1f);
            yield return null;
        }
    }

    void setParameters(float percentage)
    {
        loadProgress = Mathf.RoundToInt(percentage * 100);
        loadingText.text = loadProgress.ToString() + "%";
        // Only the width changes, and the current height is kept.
        fill.sizeDelta = new Vector2(minWidth + (percentage * (maxWidth - minWidth)), fill.sizeDelta.y);
    }
}
