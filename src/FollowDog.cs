/*
 * Each frame, when farther than 15 units from the Player-tagged object, it turns toward it and
 * steps 0.1 units forward with Animator speed 0.3. Within 15 units it sets speed to 0.
 */
using UnityEngine;

public class FollowDog : MonoBehaviour {

	Animator animator;
	public Transform dog;

Transform _transform;

	// Use this for initialization
	void Start ()
	{
		dog = GameObject.FindGameObjectWithTag ("Player").transform;
		animator = GetComponent<Animator> ();

		_transform = GetComponent<Transform> ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (Vector3.Distance (_transform.position, dog.position) > 15) {
			animator.SetFloat ("speed", 0.3f);
			_transform.LookAt (dog.position);
			_transform.Translate (0, 0, 0.1f);
		} else
			animator.SetFloat ("speed", 0f);
	}
}
