/*
 * Runs rounds where a paper slides in and three of four Words positions show images from the same
 * group child. The player must click the three matching signs. DoStart slides the paper to
 * paperPosition[1], fills three distinct positions and records them in usedPosition, which
 * checkEquality uses as the answer set. Three correct clicks fade in the next sentence part. A
 * wrong click restarts the round, and both outcomes slide the paper back and call DoStart again
 * after 3 s. After six sentence parts, DoFinish clears canInvoke so later DoStart calls do
 * nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.GameUtil;
using System.Collections;

public class PaperRecognition : MonoBehaviour {

    public GameObject[] paperPosition;
    public GameObject[] blokSigns;
    public ObjectSequence[] Words;
    public ParticleSystemCleaner corectAnswerFX;
    public ParticleSystemCleaner wrongAnswerFX;
    public GameObject[] sentence;
    private Randomizer blokRnd = new Randomizer(0, 7, true);
    Randomizer childIndexRnd;
    private bool canClick = true;
    /// <summary>
    /// Recorded before the first slide, so the paper always returns to its start.
    /// </summary>
    Vector3 initialPosition;
    bool canInvoke = true;
    int goodCheckIndex;
    int sentenceIndex;
    /// <summary>
    /// Positions filled this round. They are also the only correct answers.
    /// </summary>
    List<int> usedPosition = new List<int>();
    /// <summary>
    /// Image indexes given out this round, kept distinct across the three positions and cleared at
    /// the end of DoStart.
    /// </summary>
    List<int> usedChildIndex = new List<int>();
    float delay = 2;


    void Start()
    {
        initialPosition = paperPosition[0].transform.position;
        foreach (GameObject blokSign in blokSigns)
            blokSign.GetOrAddComponent<MouseEventSystem>().MouseEvent += checkEquality;

        DoStart();
    }
    private void checkEquality(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (canClick)
                {
                    int index = System.Array.IndexOf(blokSigns, target);
                    // A click is correct when DoStart filled that position. Its collider is
                    // disabled so the same sign can't count twice.
                    if (usedPosition.Contains(index))
                    {
                        goodCheckIndex++;
                        Instantiate(corectAnswerFX, Words[index].transform.position, Quaternion.identity);
                        blokSigns[index].GetComponent<BoxCollider2D>().enabled = false;
                        // For example, correct clicks on positions 1 and 3 make the count 2, and a
                        // click on 0 completes the round.
                        if (goodCheckIndex == 3)
                        {
                            if (canClick == true)
                            {
                                Debug.Log("GOOD SELECTION");
                                canClick = false;
                                paperPosition[0].transform.DOMove(initialPosition, 1f).SetEase(Ease.Linear).SetDelay(1f);
                                sentence[sentenceIndex].GetComponent<SpriteRenderer>().DOFade(1f, 2f).SetEase(Ease.Linear);
                                sentenceIndex++;
                                Invoke("DoStart", 3f);
                                goodCheckIndex = 0;
                                usedPosition.Clear();

                                // The sentence array needs at least six entries, since index 5 is
                                // faded in before this check.
                                if (sentenceIndex >= 6)
                                {
                                    StartCoroutine("DoFinish", 0f);
                                }
                            }
                        }
                    }
                    else
                    {
                        Debug.Log("BAD SELECTION");
                        canClick = false;
                        paperPosition[0].transform.DOMove(initialPosition, 1f).SetEase(Ease.Linear).SetDelay(1f);
                        Invoke("DoStart", 3f);
                        // Clearing the count and positions lets the next DoStart draw a fresh
                        // answer set. DoStart also re-enables the colliders of signs already
                        // counted.
                        usedPosition.Clear();
                        goodCheckIndex = 0;
                        Instantiate(wrongAnswerFX, Words[index].transform.position, Quaternion.identity);
                    }
                }
                break;
        }
    }

    IEnumerator DoFinish()
    {
        // Waits the 2 s delay before stopping further rounds.
        yield return new WaitForSeconds(delay);
        Debug.Log("END GAME GOOD");
        canInvoke = false;
    }
    private void DoStart()
    {
        if (canInvoke == true)
        {
            canClick = true;
            foreach (GameObject blokSign in blokSigns)
                blokSign.GetComponent<BoxCollider2D>().enabled = true;
            int ranP, ranW, ranC;
            paperPosition[0].transform.DOMove(paperPosition[1].transform.position, 1f).SetEase(Ease.Linear);
            // One group child per round, shared by all three filled positions.
            ranC = blokRnd.getRandom();
            for(int i = 0; i < 3; i++)
            {
                do
                {
                    // The int overload of Random.Range returns 0 to 3, so Words and blokSigns need
                    // at least four entries. Redrawing keeps the three positions distinct.
                    ranP = Random.Range(0, 4);          
                } while (usedPosition.Contains(ranP));
                usedPosition.Add(ranP);

                Words[ranP].setCurrentChildIndex(ranC);
                ObjectSequence word = Words[ranP].CurrentChild.GetComponent<ObjectSequence>();   
                     
                Randomizer childIndex = new Randomizer(word.children, true);
                // All three positions use the same group child, so it needs at least three
                // children for this loop to find three distinct images.
                do
                {
                    ranW = childIndex.getRandom();
                } while (usedChildIndex.Contains(ranW));
                usedChildIndex.Add(ranW);       
                word.setCurrentChildIndex(ranW);
            }
            usedChildIndex.Clear();

            foreach (int a in usedPosition)
                Debug.Log("Good indexes :" + a);
        }
    }
}
