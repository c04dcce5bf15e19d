using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;

public class BeeHolder : MonoBehaviour {

    private const float BOTTOM_OF_SCREEN = -5.45f;

    public float referenceSpeed = 7f;
	// Use this for initialization
	void Start () {
        // Create a time calculator to calc on a 
        // vector(1,referenceSpeed) with time of 1 second
        TimeCalculator tCalc = new TimeCalculator(1, referenceSpeed);
        // Find the top of the highest child object and get it's coordinates.
        // Subtract 1 to show the first bee before the bottom of the screen (hence the -1 at the start of the loop)
        // Change Y sign because the coordinates are in localSpace which is adverse.
        float topLocalPosition = -1;
        // Only direct children are scanned, in local space. With no child above -1 the start value
        // stays, and the holder stops exactly at BOTTOM_OF_SCREEN.
        foreach(Transform t in transform)
        {
            if (t.localPosition.y > topLocalPosition)
                topLocalPosition = t.localPosition.y;
        }
        topLocalPosition++;
        // Example: highest child at local y 2 gives 3, then -3, so destination is -8.45.
        topLocalPosition *= -1;
        // Offset parent from bottom of screen using child(ren) distance from parent
        float destination = BOTTOM_OF_SCREEN + topLocalPosition;
        // vector to destination
        float newYCoord = Mathf.Abs(transform.position.y - destination);
        // move parent by offset
        transform.DOMoveY(destination, tCalc.calcTime(newYCoord)).SetEase(Ease.Linear);
    }
    /**
     * This function returns, in the world space, how far above the bottom of the screen the lowest bee is
     */
    public float getMinY()
    {
        // With no children this returns float.MaxValue. Positions are world space.
        float topMax = float.MaxValue;
        foreach (Transform t in transform)
        {
            if (t.position.y < topMax)
            {
                topMax = t.position.y;
            }
        }
        return topMax;
    }
}
