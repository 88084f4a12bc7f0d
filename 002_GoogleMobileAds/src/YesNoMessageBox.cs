/*
 * A yes/no prompt reached through the static instance. showMessage shows the children, fills the
 * texts and resets answer to -1. The yes and no handlers set answer to 1 or 0 and hide the box.
 * answer stays -1 while no reply has been given, and rendering mirrors whether the box is visible.
 */
using UnityEngine;
using UnityEngine.UI;
public class YesNoMessageBox : MonoBehaviour
{
    public static YesNoMessageBox yesNoMessageBox;
    public int answer = -1;
    public bool renderOnStart;

    public bool rendering;

    public Text titleText;
    public Text messageText;

    // Use this for initialization
    void Start()
    {
        yesNoMessageBox = this;
        render(renderOnStart);
    }

    public void showMessage(string title, string message)
    {
        render(true);
        titleText.text = title;
        messageText.text = message;
        // The reset clears an earlier 0 or 1 so it is not read as the reply to this message.
        answer = -1;
    }

    public void yes()
    {
        answer = 1;
        render(false);
    }
    public void no()
    {
        answer = 0;
        render(false);
    }
    // Update is called once per frame
    void Update()
    {

    }

    public void render(bool ans)
    {
        rendering = ans;
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(ans);
        }
    }
}
