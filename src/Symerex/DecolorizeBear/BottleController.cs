/*
 * Moves one bottle up and down between its paired anchor points, which the main script holds, in
 * an endless cycle of random pause and linear tween. Start schedules the first StartBottleMove.
 * The tween's completion calls RestartMoving, which hands the shown syllable back and schedules
 * the next move. Either step cancels pending invokes and stops once the main script's canClick is
 * false.
 */
using UnityEngine;

using DG.Tweening;

public class BottleController : MonoBehaviour
{
    public DecolorizeBear mainScript;
    public EduUtils.Visual.ObjectSequence bottleColor;
    public EduUtils.Visual.ObjectSequence bottleSyllabe;

    /// <summary>
    /// Index into the main script's upPositions and downPositions that pairs this bottle with one
    /// lane.
    /// </summary>
    public int thisIndex;

    public float maxWaitTimeUntilMoveStart = 5.0f;
    /// <summary>
    /// Passed to DOMoveY as the tween duration in seconds, so a larger value moves the bottle more
    /// slowly.
    /// </summary>
    public float bottleMoveSpeed = 5.0f;

    public bool canBeClicked = true;

    public Tweener thisTweener;

    private Transform thisTransform;

    // Use this for initialization
    void Start()
    {
        thisTransform = transform;
        Invoke("StartBottleMove", Random.Range(0.0f, maxWaitTimeUntilMoveStart));
    }

    //Our movement of bottles starts here! Lets go cowboy!
    void StartBottleMove()
    {
        if (!mainScript.canClick)
        {
            CancelInvoke();
            return;
        }

        canBeClicked = true;

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        // Picks one of the two colour children with equal odds.
        bottleColor.setCurrentChildIndex(Random.value > 0.5f ? 0 : 1);
        bottleSyllabe.setCurrentChildIndex(mainScript.GetNewSyllabeIndex());

        // Coin flip that picks the start end; the bottle snaps there and tweens only its Y to the
        // opposite anchor.
        if (Random.value > 0.5f)
        {
            thisTransform.position = mainScript.upPositions[thisIndex].position;
            thisTweener = thisTransform.DOMoveY(mainScript.downPositions[thisIndex].position.y, bottleMoveSpeed).SetEase(Ease.Linear).OnComplete(RestartMoving);
        }
        else
        {
            thisTransform.position = mainScript.downPositions[thisIndex].position;
            thisTweener = thisTransform.DOMoveY(mainScript.upPositions[thisIndex].position.y, bottleMoveSpeed).SetEase(Ease.Linear).OnComplete(RestartMoving);
        }
    }

    //..and here they pause! We wait for a random time and move again!
    public void RestartMoving()
    {
        thisTweener = null;
        if (!mainScript.canClick)
        {
            CancelInvoke();
            return;
        }

        // Gives the syllable back before the next StartBottleMove asks the main script for a new
        // one.
        mainScript.RemoveSyllabeFromUsedList(bottleSyllabe.CurrentChildIndex);

        Invoke("StartBottleMove", Random.Range(0.0f, maxWaitTimeUntilMoveStart));
    }

    public void StopInvoke()
    {
        CancelInvoke();
    }
}
