using UnityEngine;

/// <summary>
/// The guide arrow: each frame it faces target[i].
/// </summary>
public class LookAt : MonoBehaviour {

	public GameObject[] target;
	public int i;

	// Update is called once per frame
	void Update ()
	{
		transform.LookAt (target [i].transform);
	}
}
