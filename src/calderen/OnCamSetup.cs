/*
 * Respawns the drone after a crash that left lives. When the drone object is found inactive, a
 * coroutine waits two seconds, then moves the camera back to the saved respawn position. It also
 * puts the drone back at its starting height and turns scrolling and boost back on in
 * DroneMovement. Checkpoint triggers move the saved camera position forward the first time the
 * object named "DRONE" enters them.
 */
using UnityEngine;
using System.Collections;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Data;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Common;

public class OnCamSetup : MainGameScript
{
    public GameObject dron;
    public GameObject Cam;
    public GameObject[] checkPointPositions;

    public DroneMovement move;

    Vector3 initialCamPosition;
    Vector3 dronInitialPosition;
    /// <summary>
    /// This keeps Update from starting a second coroutine during the two-second wait, while the
    /// drone is still inactive.
    /// </summary>
    bool isReviving;

    void Start()
    {
        initialCamPosition = Cam.transform.position;
        dronInitialPosition = dron.transform.position;

        foreach (GameObject go in checkPointPositions)
        {
            go.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += checkPoitnEnter;
        }
    }

    void checkPoitnEnter(ColliderEventSystem eventTarget, Collider2D other) {
        if (other.name != "DRONE")
            return;
        // Unsubscribing makes each checkpoint count only once, so passing it again cannot change
        // the respawn point.
        eventTarget.TriggerEntered -= checkPoitnEnter;
        // The z of -10 keeps the camera in front of the 2D scene at the checkpoint's x and y.
        initialCamPosition = new Vector3(eventTarget.transform.position.x, eventTarget.transform.position.y, -10f);
        Debug.Log("Enter in checkpoint");
    }

    void Update() {
        if (!dron.activeSelf && !isReviving)
        {
            isReviving = true;
            StartCoroutine(Revive());
        }
    }

    IEnumerator Revive() {

        yield return new WaitForSeconds(2f);

        Cam.transform.position = initialCamPosition;
        // The drone keeps its current x and gets back its starting y, with z set to 0.
        dron.transform.position = new Vector3(dron.transform.position.x, dronInitialPosition.y, 0);
        dron.SetActive(true);
        move.isMoving = true;
        move.keyPress = true;
        isReviving = false;
    }
}
