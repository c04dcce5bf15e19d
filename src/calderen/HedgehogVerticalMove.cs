/*
 * Moves the object up and down between its starting y and moveToYCoord with eased DOTween moves
 * lasting moveSpeed seconds each. After every leg it mirrors the object on x by negating
 * flippedXLocalScaleValue. StopMoving sets a flag that blocks further legs and kills the active
 * tween.
 */
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Interface;

public class HedgehogVerticalMove : MonoBehaviour
{
    public float moveSpeed = 2f;
    public float moveToYCoord;

    public float flippedXLocalScaleValue = 1;

    Transform thisTransform;
    float yCoordToMoveTo;
    float initialYCoord;

    bool isEnd;

    void Start()
    {
        thisTransform = transform;
        initialYCoord = thisTransform.position.y;
        yCoordToMoveTo = moveToYCoord;
        MoveVertically();
    }

    void MoveVertically()
    {
        if (isEnd)
            return;
        thisTransform.DOMoveY(yCoordToMoveTo, moveSpeed).SetEase(Ease.InOutQuad).OnComplete(() => {
            flippedXLocalScaleValue *= -1;
            // Only x is flipped even though the motion is vertical; y and z scale are forced to 1.
            thisTransform.localScale = new Vector3(flippedXLocalScaleValue, 1, 1);
            // The target alternates between the two stored values, so exact comparison is
            // reliable. Starting at y 1 with moveToYCoord 5, the targets go 5, 1, 5.
            yCoordToMoveTo = yCoordToMoveTo == moveToYCoord ? initialYCoord : moveToYCoord;
            MoveVertically();
        });
    }

    public void StopMoving()
    {
        isEnd = true;
        thisTransform.DOKill();
    }
}
