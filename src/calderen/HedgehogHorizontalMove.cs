/*
 * Moves the object back and forth between its starting x and moveToXCoord with eased DOTween
 * moves. Each leg lasts moveSpeed seconds. After each leg it negates flippedXLocalScaleValue to
 * mirror the object, then starts the next leg from the completion callback. StopMoving blocks
 * further legs and kills the active tween.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface;

public class HedgehogHorizontalMove : MonoBehaviour
{
    public float moveSpeed = 2f;
    public float moveToXCoord;

    public float flippedXLocalScaleValue = 1;

    Transform thisTransform;
    float xCoordToMoveTo;
    float initialXCoord;

    bool isEnd;

    void Start()
    {
        thisTransform = transform;
        initialXCoord = thisTransform.position.x;
        xCoordToMoveTo = moveToXCoord;
        MoveHorizontally();
    }

    void MoveHorizontally()
    {
        if (isEnd)
            return;
        thisTransform.DOMoveX(xCoordToMoveTo, moveSpeed).SetEase(Ease.InOutQuad).OnComplete(() => {
            flippedXLocalScaleValue *= -1;
            // The whole scale is rewritten, so y and z are forced to 1 whatever they were in the
            // scene.
            thisTransform.localScale = new Vector3(flippedXLocalScaleValue, 1, 1);
            // This toggles the target. Exact float equality works here because xCoordToMoveTo is
            // only ever assigned one of the two stored values. Starting at x 0 with moveToXCoord
            // 4, the targets go 4, 0, 4, and so on.
            xCoordToMoveTo = xCoordToMoveTo == moveToXCoord ? initialXCoord : moveToXCoord;
            MoveHorizontally();
        });
    }

    public void StopMoving()
    {
        isEnd = true;
        thisTransform.DOKill();
    }
}
