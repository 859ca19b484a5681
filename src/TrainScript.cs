/*
 * Ends the level from train contacts. Hitting an Obstacle starts LevelFailed, and resting in a
 * TrainStopPoint trigger below 0.8 speed starts LevelComplete.
 */
using UnityEngine;

public class TrainScript : MonoBehaviour
{
    public bool ended;
    public GameManager gameManager;
    public UIController uiController;

    // Start is called before the first frame update
    void Start()
    {
        ended = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.CompareTag("Obstacle"))
        {
            gameManager.StartCoroutine("LevelFailed");
        }
    }

    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.CompareTag("TrainStopPoint"))
        {
            if (GetComponent<Rigidbody>().velocity.magnitude < 0.8 && ended == false)
            {
                gameManager.StartCoroutine("LevelComplete");
                // Setting ended stops LevelComplete from starting again on later physics steps
                // while the train stays in the trigger.
                ended = true;
            }
        }
    }

}
