/*
 * A message popup: showMessage opens it and sets the title and body, ok closes it, and Start
 * applies renderOnStart.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour
{
    public static MessageBox messageBox;

    public bool renderOnStart;
    public Text titleText;
    public Text messageText;

    // Use this for initialization
    void Start()
    {
        messageBox = this;
        render(renderOnStart);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void showMessage(string title, string message)
    {
        // Opens the popup before writing the text, which all happens in the same frame.
        render(true);
        titleText.text = title;
        messageText.text = message;
    }

    public void ok()
    {
        render(false);
    }

    public void render(bool ans)
    {
        // Shows or hides only direct children, so this object stays active.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(ans);
        }
    }
}
