/*
 * Runs a letter game over a series of rounds. DoStart picks an unused image, hides two letters of
 * its word, and sets the letterSequence slots so two of them show those letters and the others
 * show different letters. GetCorrectLetter handles clicks: the first hidden letter must be found
 * before the second, each hit flies the woodpecker to that slot and reveals the letter, and a miss
 * costs a life. The second hit counts the round and queues the next DoStart. The game ends through
 * die after toAsk rounds or when lives run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using EduUtils.Events;
using EduUtils.GameUtil;
using DG.Tweening;
using System.Linq;
using System;
using EduUtils.Sound;
using EduUtils.Visual;

public class WoodpeckerGame : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip goodFXsound;
    public AudioClip badFXsound;
    public AudioClip ciocFx;

    /// <summary>
    /// Image indices already played, so no image repeats across rounds.
    /// </summary>
    private List<int> usedImages = new List<int>();
    public ObjectSequence Images;
    private Randomizer imageRandom;
    private Randomizer InactiveLetterRnd;
    private Randomizer CorectLetterPosition;
    private Randomizer BadLetterIndex;

    public ParticleSystemCleaner goodFX;
    public ParticleSystemCleaner badFX;
    public ParticleSystemCleaner warmFX;
    
    public GameObject[] Lett;
    public GameObject[] LetterColliders;
    public GameObject woodHeadPosition;
    public ObjectSequence[] letterSequence;

    private int LetterIndex_1, LetterIndex_2, GoodLetterPosition_1, GoodLetterPosition_2;
    private Transform childObject_1, childObject_2, LineChildObject_1, LineChildObject_2, OtherChildObjects;

    public GameObject highLight;
    private int imagesIndex;
    /// <summary>
    /// Rounds to complete. Asked rises on each round's second correct letter.
    /// </summary>
    [ReadOnly] public int toAsk = 6;
    [ReadOnly] public int Asked = 0;
    [ReadOnly] public bool canClick = true;
    /// <summary>
    /// True between a round's first and second correct letter. Until it is set, a click on the
    /// second answer slot counts as a miss.
    /// </summary>
    bool nextLetter = false;
    /// <summary>
    /// Cleared at game end so that a DoStart already queued by Invoke does nothing.
    /// </summary>
    private bool canInvoke = true;

    public Animator woodAnim;
    public GameObject wood, woodGOPosition;
    private Vector3 woodInitialPosition;

    private SoundManager sManager;

    private SoundClip goodFXClip = null,
    badFXClip = null,
    ciocFXClip = null;

    /// <summary>
    /// Registers the three effect clips on the SFX layer and applies saved volumes before the first
    /// round is built and each collider is hooked to GetCorrectLetter. woodInitialPosition is where
    /// the bird is snapped back after every flight.
    /// </summary>
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        
        goodFXClip = sManager.addSound (goodFXsound, "SFX");
        badFXClip = sManager.addSound (badFXsound, "SFX");
        ciocFXClip = sManager.addSound (ciocFx, "SFX");
        sManager.getLayerByName ("BACKGROUND").Volume = SaveDataManager.getInstance ().backgroundVolume;
        sManager.getLayerByName ("SFX").Volume = SaveDataManager.getInstance ().sfxVolume;
        sManager.getLayerByName ("VOICE").Volume = SaveDataManager.getInstance ().voiceVolume;
        
        DoStart ();
        foreach (var LetterCollider in LetterColliders)
        {
            LetterCollider.GetOrAddComponent<MouseEventSystem>().MouseEvent += GetCorrectLetter;
        }
        woodInitialPosition = wood.transform.position;
    }

    private void DoStart()
    {
        if (canInvoke)
        {
            int i = 0;
            int j = 0;

            // Randomize images that will be used
            imageRandom = new Randomizer(Images.children, true);
            do
            {
                imagesIndex = imageRandom.getRandom();
            }
            while (usedImages.Contains(imagesIndex));
            
            Images.setCurrentChildIndex(imagesIndex);
            usedImages.Add(imagesIndex);
            
            //Randomize the letters that will be hidden
            InactiveLetterRnd = new Randomizer(0, Lett[imagesIndex].transform.childCount - 1, true);
            
            //Get partial letters for every image
            do
            {
                LetterIndex_1 = InactiveLetterRnd.getRandom();
                LetterIndex_2 = InactiveLetterRnd.getRandom();
                childObject_1 = Lett[imagesIndex].transform.gameObject.transform.GetChild(LetterIndex_1).transform.GetChild(0);
                childObject_2 = Lett[imagesIndex].transform.gameObject.transform.GetChild(LetterIndex_2).transform.GetChild(0);
            } while (LetterIndex_1 >= LetterIndex_2 || childObject_1.transform.parent.name == childObject_2.transform.parent.name);
            
            // A zero-duration tween hides each hidden letter, child 0, at once. It is scaled back
            // in on its correct click, when child 1 is turned off.
            childObject_1.gameObject.transform.DOScale(0f, 0f).SetEase(Ease.Linear);
            childObject_2.gameObject.transform.DOScale(0f, 0f).SetEase(Ease.Linear);
            
            LineChildObject_1 = Lett[imagesIndex].transform.gameObject.transform.GetChild(LetterIndex_1).transform.GetChild(1);
            LineChildObject_2 = Lett[imagesIndex].transform.gameObject.transform.GetChild(LetterIndex_2).transform.GetChild(1);
            
            // Deactivate other particular letters for this image
            for (int cnt = 0; cnt < Lett[imagesIndex].transform.childCount; cnt ++)
            {
                if (cnt != LetterIndex_1 && cnt != LetterIndex_2)
                {
                    OtherChildObjects = Lett[imagesIndex].transform.gameObject.transform.GetChild(cnt).transform.GetChild(1);
                    OtherChildObjects.gameObject.SetActive(false);
                }
            }
            
            //Place the highlight to the first letter
            if (LetterIndex_1 < LetterIndex_2)
            {
                highLight.transform.position = Lett[imagesIndex].transform.GetChild(LetterIndex_1).transform.position;
            }
            else
            {
                highLight.transform.position = Lett[imagesIndex].transform.GetChild(LetterIndex_2).transform.position;
            }

            //Randomize letter position on click
            CorectLetterPosition = new Randomizer(0, 4, true);
            do
            {
                GoodLetterPosition_1 = CorectLetterPosition.getRandom();
                GoodLetterPosition_2 = CorectLetterPosition.getRandom();

            }
            while (GoodLetterPosition_1 == GoodLetterPosition_2);
            Debug.Log("Good Position: " + GoodLetterPosition_1 + " and " + GoodLetterPosition_2);
            
            // Place the 2 letters to the good positions
            for (i = 0; i < letterSequence[GoodLetterPosition_1].transform.childCount; i ++){
                if (letterSequence[GoodLetterPosition_1].transform.GetChild(i).name == childObject_1.transform.parent.name)
                {
                    letterSequence[GoodLetterPosition_1].setCurrentChildIndex(i);
                    break;
                }
            }
            
            for (j = 0; j < letterSequence[GoodLetterPosition_2].transform.childCount; j++)
            {
                if (letterSequence[GoodLetterPosition_2].transform.GetChild(j).name == childObject_2.transform.parent.name)
                {
                    letterSequence[GoodLetterPosition_2].setCurrentChildIndex(j);
                    break;
                }
            }

            //Place the bad letters on the remeining positions
            BadLetterIndex = new Randomizer(0, 9, true);
            int rndBadLetterIndex = 0;
            for (int k = 0; k < letterSequence.Length; k++)
            {
                do
                {
                    rndBadLetterIndex = BadLetterIndex.getRandom();
                }
                while (rndBadLetterIndex == i || rndBadLetterIndex == j);
                if (k != GoodLetterPosition_1 && k != GoodLetterPosition_2)
                {
                    letterSequence[k].setCurrentChildIndex(rndBadLetterIndex);
                }
            }
            // Scales the choices back in and re-enables colliders that were turned off by clicks
            // in the previous round.
            foreach (var LetterCollider in LetterColliders)
            {
                LetterCollider.transform.DOScale(1f, 1.5f).SetEase(Ease.OutBack);
            }
            
            for (int h = 0; h < LetterColliders.Length; h++)
            {
                LetterColliders[h].GetComponent<BoxCollider2D>().enabled = true;
            }

            highLight.SetActive(true);
            nextLetter = false;
            canClick = true;
        }
    }
    
    //Get click and check the exit status
    private void GetCorrectLetter(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN && canClick)
        {
            // GoodLetterPosition values index letterSequence, so LetterColliders must list the
            // slots in the same order.
            int index = Array.IndexOf(LetterColliders, target);
            // A non-answer slot is disabled and shrinks to 0.8 after one second, so it cannot be
            // picked twice.
            if (index != GoodLetterPosition_1 && index != GoodLetterPosition_2)
            {
                LetterColliders[index].GetComponent<BoxCollider2D>().enabled = false;
                LetterColliders[index].transform.DOScale(0.8f, 1f).SetEase(Ease.OutElastic).SetDelay(1f);
            }
            if (index == GoodLetterPosition_1)
            {
                Debug.Log("Good Click");
                sManager.Play(goodFXClip);
                canClick = false;
                nextLetter = true;
                // The bird lands left of and above the letter. A letter at (3, -1) gives (0.8,
                // 1.5, 0).
                Vector3 worldPosition = new Vector3(LetterColliders[index].transform.position.x - 2.2f, LetterColliders[index].transform.position.y + 2.5f, 0f);
                Instantiate(goodFX, target.transform.position, Quaternion.identity);
                childObject_1.gameObject.SetActive(true);
                childObject_1.gameObject.transform.DOScale(1f, 1.5f).SetEase(Ease.OutElastic);
                LineChildObject_1.gameObject.SetActive(false);
                highLight.SetActive(false);
                wood.transform.DOMove(worldPosition, 1f).SetEase(Ease.Linear).OnComplete(delegate { woodAnim.Play("land", 0); sManager.Play(ciocFXClip); StartCoroutine(WormEfect()); });
                LetterColliders[index].GetComponent<BoxCollider2D>().enabled = false;
                LetterColliders[index].transform.DOScale(1.2f, 1f).SetEase(Ease.OutElastic);
                // After a 2.5 s delay the bird flies to woodGOPosition, is snapped back to its
                // start, and clicks reopen for the second letter.
                wood.transform.DOMove(woodGOPosition.transform.position, 1f).SetEase(Ease.Linear).SetDelay(2.5f).OnComplete(delegate { 
                    wood.transform.position = woodInitialPosition;
                    canClick = true;
                    highLight.SetActive(true);
                });
                woodAnim.enabled = true;
                woodAnim.Play("fly", 0);
            } else if (index == GoodLetterPosition_2 && nextLetter == true)
            {
                Debug.Log("Good Click");
                sManager.Play(goodFXClip);
                Vector3 worldPosition = new Vector3(LetterColliders[index].transform.position.x - 2.2f, LetterColliders[index].transform.position.y + 2.5f, 0f);
                Instantiate(goodFX, target.transform.position, Quaternion.identity);
                childObject_2.gameObject.transform.DOScale(1f, 1.5f).SetEase(Ease.OutElastic);
                LetterColliders[index].GetComponent<BoxCollider2D>().enabled = false;
                LetterColliders[index].transform.DOScale(1.2f, 1f).SetEase(Ease.OutElastic);
                LineChildObject_2.gameObject.SetActive(false);
                wood.transform.DOMove(worldPosition, 1f).SetEase(Ease.Linear).OnComplete(delegate { woodAnim.Play("land", 0); sManager.Play(ciocFXClip); StartCoroutine(WormEfect()); });
                woodAnim.enabled = true;
                woodAnim.Play("fly", 0);
                // Once the bird has left, every choice shrinks and resets through Initialize, and
                // the next round is queued two seconds later.
                wood.transform.DOMove(woodGOPosition.transform.position, 1f).SetEase(Ease.Linear).SetDelay(2.5f).OnComplete(delegate { 
                    wood.transform.position = woodInitialPosition;
                    foreach (var LetterCollider in LetterColliders)
                    {
                        LetterCollider.transform.DOScale(0f, 0.5f).SetEase(Ease.Linear)
                            .OnComplete(Initialize).SetDelay(1f);
                    }
                    Invoke("DoStart", 2f);
                });
                childObject_2.gameObject.SetActive(true);
                highLight.SetActive(false);
                canClick = false;
                Asked++;
            }
            else
            {
                // Reached for non-answer slots and also for the second answer clicked before the
                // first. When lives reach zero, die(0) is called and the finish check is skipped.
                Instantiate(badFX, target.transform.position, Quaternion.identity);

                Debug.Log("Bad Click");
                sManager.Play(badFXClip);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    Images.gameObject.SetActive(false);
                    canClick = false;
                    canInvoke = false;
                    highLight.SetActive(false);
                    die(0);
                    return;
                }
            }

            // With toAsk 6, OnFinishGame clears canInvoke at 4 s, before the queued DoStart runs
            // at 2.5 + 1 + 2 = 5.5 s, so no seventh round is built.
            if (Asked >= toAsk)
            {
                StartCoroutine(OnFinishGame());
            }
        }
    }
    /// <summary>
    /// Runs once per collider as a shrink tween's completion callback, pointing every slot back at
    /// its first child.
    /// </summary>
    void Initialize()
    {
        for (int i = 0; i < letterSequence.Length; i++)
        {
            letterSequence[i].setCurrentChildIndex(0);
        }
    }
    
    /// <summary>
    /// Spawns the worm one unit right of woodHeadPosition a second after landing. After another
    /// second it moves the highlight to the second hidden letter.
    /// </summary>
    IEnumerator WormEfect()
    {
        Vector3 wormApearPosition = new Vector3(woodHeadPosition.transform.position.x + 1f, woodHeadPosition.transform.position.y, 0f);
        yield return new WaitForSeconds(1f);
        Instantiate(warmFX, wormApearPosition, Quaternion.identity);
        yield return new WaitForSeconds(1f);
        highLight.transform.position = Lett[imagesIndex].transform.GetChild(LetterIndex_2).transform.position;
    }

    /// <summary>
    /// The four-second wait lets the last flight play out before the image is hidden and die(1) is
    /// called.
    /// </summary>
    IEnumerator OnFinishGame()
    {
        yield return new WaitForSeconds(4f);
        Images.gameObject.SetActive(false);
        Debug.Log("END GAME GOOD");
        canClick = false;
        canInvoke = false;
        die(1);
    }
}
