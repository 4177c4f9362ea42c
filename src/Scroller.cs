/*
 * Moves the object upward from its start by a time-based offset that wraps within tileSizeZ, so
 * the motion loops; for example, speed 0.5 at 3 s gives 1.5, which wraps to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scroller : MonoBehaviour {

	public float tileSizeZ = 1f;
	
	private Vector3 startPosition;

    public float scrollSpeed;

    void Start () {
		startPosition = transform.position;
	}

	void Update () {
		float newPosition = Mathf.Repeat(Time.time * scrollSpeed, tileSizeZ);
		transform.position = startPosition + Vector3.up * newPosition;
	}
}
