/*
 * Keeps the camera at the offset from its target measured at Start, holding z at -10 and clamping
 * y between minY and maxY.
 */
using UnityEngine;

public class FollowerCam : MonoBehaviour {

    public Transform target;
    public float XOffset;
    public float YOffset;

    [ReadOnly]
    public float xDifference;
    [ReadOnly]
    public float yDifference;

    public float minY;
    public float maxY = 11.11f;

    void Start () {
        // The target must already be assigned in Start.
        xDifference = transform.position.x - target.position.x + XOffset;
        yDifference = transform.position.y - target.position.y + YOffset;
    }

    void Update () {
        // Skips following once the target is destroyed.
        if (target == null)
            return;
        Vector3 wantedPosition = target.transform.position;
        wantedPosition.z = -10;
        wantedPosition.x += xDifference;
        wantedPosition.y += yDifference;

        if (wantedPosition.y > maxY)
            wantedPosition.y = maxY;

        if (wantedPosition.y < minY)
            wantedPosition.y = minY;

        transform.position = wantedPosition;
	}
}
