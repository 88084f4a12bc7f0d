using UnityEngine;

public class UIFollowWorld : MonoBehaviour
{
    public Camera cameraView;

    public Transform target;
    // Use this for initialization
    void Start()
    {
        // Placed once at Start. Later movement of the target or camera is not followed.
        transform.position = cameraView.WorldToScreenPoint(target.position);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
