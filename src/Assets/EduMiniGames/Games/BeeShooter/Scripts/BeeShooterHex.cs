/*
 * Holds the color index that BeeShooter compares a ball's sequence index against.
 */
using UnityEngine;
using DG.Tweening;

public class BeeShooterHex : MonoBehaviour {

    public int beeColor = 0;
}
