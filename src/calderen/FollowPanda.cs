/*
 * Keeps this object pinned to objectToFollow's position, shifted on y by yOffset. With the default
 * of -2 it sits 2 units below. Start caches the transform, and Update rewrites the position only
 * when it differs.
 */
using UnityEngine;
using EduUtils.Interface;

public class FollowPanda : MonoBehaviour {

    public Transform objectToFollow;
    Transform thisTransform;
    Vector3 newPos;
    public float yOffset = -2; 

    void Start () {
        thisTransform = transform;
    }

    void Update()
    {
        if (thisTransform.position != new Vector3(objectToFollow.position.x, objectToFollow.position.y + yOffset, objectToFollow.position.z))
        {
            thisTransform.position = new Vector3(objectToFollow.position.x, objectToFollow.position.y + yOffset, objectToFollow.position.z);
        }
    }
}
