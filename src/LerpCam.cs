/*
 * Eases the camera toward target every frame while facing Enemy; in the "KillingSomeone" level,
 * Enemy becomes tempEnemy after 1.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class LerpCam : MonoBehaviour {

    public Transform tempEnemy;
    public GameObject target;
    public Transform Enemy;

    void Start() {
        if (Application.loadedLevelName == "KillingSomeone") {
            StartCoroutine (Wait ());
        }
    }

    IEnumerator Wait() {
        yield return new WaitForSeconds (1.5f);
        Enemy = tempEnemy;
    }

    void Update () {
        transform.LookAt (Enemy);
        // Covers Time.deltaTime * 2 of the remaining gap each frame, so at 60 fps about 3.3
        // percent.
        transform.position = Vector3.Lerp (transform.position, target.transform.position, Time.deltaTime * 2);
    }
}
