using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Scrolls the texture by shifting the UV offset; the size stays fixed.
/// </summary>
public class RawImageScroll : MonoBehaviour {
    public Vector2 direction;
    private RawImage ri;
    // Use this for initialization
    void Start()
	{
        ri = GetComponent<RawImage>();
    }
	
	// Update is called once per frame
	void Update () {
        // The offset grows without bound, so the texture should be set to wrap.
        ri.uvRect = new Rect(ri.uvRect.x + direction.x * Time.deltaTime, ri.uvRect.y + direction.y * Time.deltaTime, ri.uvRect.width, ri.uvRect.height);
    }
}
