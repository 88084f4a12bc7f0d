using UnityEngine;

public class UIDJBoardControl : MonoBehaviour
{
    public static UIDJBoardControl uIDJBoardControl;

    // Use this for initialization
    void Start()
    {
        // The static handle is set before hiding. render toggles only the children, so this object
        // itself stays active.
        uIDJBoardControl = this;
        render(false);
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void render(bool ans)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(ans);
        }
    }
}
