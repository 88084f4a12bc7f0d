/*
 * Turns the pushing flag that TabControl sets into a press state machine. Update advances the
 * state once per frame: 0 idle, 1 just pressed, 2 held, 3 just released. Only states 1 and 3 act.
 * A press shrinks the button and spawns one wave copy; a release restores its scale.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tab : MonoBehaviour
{

    public int state;
    public bool pushing;
    public LightControl lc;
    public int move;

    // Update is called once per frame
    void Update()
    {
        state = returnState(pushing, state);
        if (state == 1)
        {
            buttonDown();
        }
        else if (state == 3)
        {
            buttonUp();
        }
    }
    void buttonDown()
    {
        transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        // The wave copy takes this button's tint and removes itself after half a second.
        Transform obj = Instantiate(GameControl.gameControl.wavePrefab);
        Destroy(obj.gameObject, 0.5f);
        obj.SetParent(transform);
        obj.localScale = Vector3.one;
        obj.localPosition = Vector3.zero;
        obj.localRotation = Quaternion.Euler(Vector3.zero);
        obj.GetComponent<RawImage>().color = GetComponent<RawImage>().color;
    }
    void buttonUp()
    {
        transform.localScale = Vector3.one;
    }
    /// <summary>
    /// Pushing moves 0 to 1 and 1 or 2 to 2. Not pushing moves 1 or 2 to 3 and 3 or 0 to 0. So an
    /// ordinary press runs buttonDown once and buttonUp once.
    /// </summary>
    int returnState(bool action, int state)
    {
        if (action && state == 0)
        {
            state = 1;
        }
        else if (action && (state == 1 || state == 2))
        {
            state = 2;
        }
        else if (!action && (state == 1 || state == 2))
        {
            state = 3;
        }
        else if (!action && (state == 3 || state == 0))
        {
            state = 0;
        }

        return state;
    }
}
