using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThiefCutscene : MonoBehaviour
{
    public Transform zone;
    public bool inZone;
    public GameObject leftStick;
    // Start is called before the first frame update
    void Start()
    {
        inZone = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Walks toward the zone at 8 units per second along the facing set by LookAt, until the
        // steal trigger sets inZone.
        if (!inZone)
        {
            transform.LookAt(zone);
            transform.Translate(0, 0, 8 * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        // start animation, after some seconds start moving
        if (col.gameObject.CompareTag("StealZone"))
        {
            inZone = true;
            GetComponent<Animation>().clip = GetComponent<Animation>()["pickpocket"].clip;
            GetComponent<Animation>().wrapMode = WrapMode.Once;
            GetComponent<Animation>().Play();
            StartCoroutine(Run());
        }
    }

    /// <summary>
    /// Timed from the steal: run clip and EnemyRun start at 2 seconds, and the stick appears one
    /// second later.
    /// </summary>
    IEnumerator Run()
    {
        // switch animation to run, move towards to player
        yield return new WaitForSeconds(2f);
        GetComponent<Animation>().clip = GetComponent<Animation>()["run"].clip;
        GetComponent<Animation>().wrapMode = WrapMode.Loop;
        GetComponent<Animation>().Play();
        gameObject.GetComponent<EnemyRun>().enabled = true;
        yield return new WaitForSeconds(1f);
        leftStick.SetActive(true);
    }
}
