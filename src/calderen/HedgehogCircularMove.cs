/*
 * Loops the object through the points in moveToCoords with linear DOTween moves. Each leg lasts
 * moveSpeed seconds, so a larger value is slower. The loop starts at index 1 and wraps to 0 after
 * the last point. After each leg the object turns 90 degrees about z, in the direction chosen by
 * rotateRight, and the next leg starts from the OnComplete callback. StopMoving ends the chain.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface;

public class HedgehogCircularMove : MonoBehaviour
{
    public Vector3[] moveToCoords;
    public float moveSpeed = 2f;

    public float flippedXLocalScaleValue = 1;
    public bool rotateRight = true;

    Transform thisTransform;
    int coordToMoveToIndex = 1;

    bool isEnd;

    void Start()
    {
        thisTransform = transform;
        MoveCircularry();
    }

    void MoveCircularry()
    {
        // The flag is checked at the start of each leg, so once StopMoving runs no new tween is
        // started.
        if (isEnd)
            return;
        thisTransform.DOMove(moveToCoords[coordToMoveToIndex], moveSpeed).SetEase(Ease.Linear).OnComplete(() => {
            coordToMoveToIndex++;
            if (coordToMoveToIndex >= moveToCoords.Length)
            {
                coordToMoveToIndex = 0;
            }
            
            if (rotateRight)
            {
                thisTransform.Rotate(Vector3.forward, 90);
            }
            else
            {
                thisTransform.Rotate(Vector3.back, 90);
            }

            MoveCircularry();
        });
    }

    public void StopMoving()
    {
        isEnd = true;
        // Killing the running tween keeps its OnComplete from firing, so the recursive chain stops
        // right away instead of after the current leg.
        thisTransform.DOKill();
    }
}
