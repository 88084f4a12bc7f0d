/*
 * Turns this object toward target every LateUpdate, covering the Time.deltaTime × speed fraction
 * of the remaining rotation.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{
    public Transform target;
    public float speed = 10;

    void LateUpdate()
    {
        Quaternion rotation = Quaternion.LookRotation(target.position - transform.position, Vector3.up);
        transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * speed);
    }
}
