/*
 * Logs whenever a TargetItem-tagged collider enters this trigger.
 */
using UnityEngine;

public class prison : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "TargetItem")
		{
			print("prison");
		}
	}
	
}
