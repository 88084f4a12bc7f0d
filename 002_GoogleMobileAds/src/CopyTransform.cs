/*
 * Makes this object follow the Target-tagged object's position and rotation, applied in LateUpdate
 * after other movement.
 */
using UnityEngine;

public class CopyTransform : MonoBehaviour
{
	public Transform target;

	// Use this for initialization
	void Start ()
	{
		target = GameObject.FindGameObjectWithTag ("Target").transform;
	}

	void LateUpdate ()
	{
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
