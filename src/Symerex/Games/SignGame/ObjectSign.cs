/*
 * A sign with good and bad image sequences; isGood shows exactly one and reports whether the good
 * one is active.
 */
using UnityEngine;
using EduUtils.Visual;

public class ObjectSign : MonoBehaviour
{
    public ObjectSequence good, bad;
    public Vector3 visiblePosition, hiddentPosition;

    public bool isGood
    {
        set
        {
            good.gameObject.SetActive(value);
            bad.gameObject.SetActive(!value);
        }
        get
        {
            return good.gameObject.activeSelf;
        }
    }
}
