using UnityEngine;

public class ArrowLooker : MonoBehaviour {
    Camera cam;
    Transform my;

    Coroutine sleepRoutine;
	public bool isRotating;

    void Awake() {
        cam = Camera.main;
		my = GetComponent<Transform>();
    }
	// Update is called once per frame
	void Update () {
        // Slow down duplicate rotates
        if (isRotating)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            isRotating = true;
			LookAtCoord(cam.ScreenToWorldPoint(Input.mousePosition));
        }
    }

    public void LookAtObject (GameObject obj)
    {
		LookAtCoord(obj.transform.position);
    }

	public void LookAtCoord (Vector3 targetCoord)
    {
		// Only x and y of the difference feed Atan2, so the arrow turns about z alone and the
		// normalise does not change the angle.
		Vector3 vectorToTarget = targetCoord - transform.position;
		vectorToTarget.Normalize();
		// Angle without the -90 degree offset. Just a direct vector
		float angle = Mathf.Atan2 (vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
		// Atan2 measures from +x, so subtracting 90 makes local up face the target. A target
		// straight above gives 90, which becomes a z rotation of 0.
		my.rotation = Quaternion.Euler(0f, 0f, angle - 90f); // Added the 90 degree offset 
		isRotating = false;
    }
}
