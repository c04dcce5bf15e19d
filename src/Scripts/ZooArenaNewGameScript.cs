/*
 * Plays a card-comparison game in rounds: a hand brings a top card on screen, a spoken question
 * picks one of four attributes, and the player clicks a bottom-row card whose value for that
 * attribute must beat the top card's. CheckInformation starts each round and calls DoStart until
 * the card at GoodPosition wins. ClickedCard animates the chosen card, compares the ZooInformation
 * values and branches into good, equal or bad outcomes. A good answer schedules the next
 * CheckInformation after six seconds and a bad one costs a life, while canClick and canInvoke hold
 * back input and new rounds during tweens.
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZooArenaNewGameScript : EduUtils.Interface.MainGameScript
{
    public LifeHUD lifes;

    public AudioClip goodFX;

    public AudioClip badFX;
    public AudioClip clickFX;
    public AudioClip[] speechFX;
    public AudioClip equalFXsound;
    public GameObject relistenButton;

    public ObjectSequence topCardSequence;
    public ObjectSequence[] cardsColliders;
    public ObjectSequence[] bottomCardSequence;

    public Transform SelectedCardPositionGO;

    public ParticleSystemCleaner goodFx;
    public ParticleSystemCleaner badFx;
    public ParticleSystemCleaner equalFX;

    public GameObject Hand;
    public GameObject bottomCards;

    /// <summary>
    /// Rebuilt on every DoStart call, so each deal draws from a fresh pool.
    /// </summary>
    Randomizer topCardChildIndex;
    Randomizer bottomCardChildIndex;
    Randomizer goodCardChildIndex;
    /// <summary>
    /// Bottom-row child indexes already dealt to non-good positions; DoStart avoids them, and the
    /// list is cleared on a good answer or once it holds 10 or more.
    /// </summary>
    private List<int> usedIndex = new List<int>();

    /// <summary>
    /// index is the top card's data; index_2 is first the card at GoodPosition, then whichever card
    /// was clicked.
    /// </summary>
    [HideInInspector]
    public ZooInformation index, index_2;
    /// <summary>
    /// Bottom-row slot, 0 to 4, whose card is dealt to beat the top card.
    /// </summary>
    int GoodPosition;
    /// <summary>
    /// Attribute asked this round, 0 to 3; it picks the ZooInformation value, the speech clip and
    /// the highlight child on both cards.
    /// </summary>
    [HideInInspector]
    public int indexRnd;

    Transform selectorVizible;
    Transform goodCardSelectorVizible;
    private Vector3 topCardInitialPosition;
    private Vector3 bottomCardInitialPosition;
    private Vector3 bottomCardOnCamPosition;
    private Vector3 handInitialPosition;

    /// <summary>
    /// Counts rounds started; it is incremented in CheckInformation, so with toAsk 3 the game ends
    /// after the good answer in the third round.
    /// </summary>
    [ReadOnly]
    public int Asked;

    /// <summary>
    /// Blocks card and relisten clicks while a clicked card is animating.
    /// </summary>
    bool canClick = true;
    /// <summary>
    /// Once false, CheckInformation does nothing, so a pending Invoke cannot start a round after
    /// the game has ended.
    /// </summary>
    bool canInvoke = true;
    public int toAsk = 3;
    private Vector3 handOnCamPosition;
    private Transform selectorCard;
    private Transform bottomSelectedCard;
    private Transform infoDeactivated;
    int bottomChildIndex;

    //sound
    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip clickFXClip;
    SoundClip[] speechFXClip;
    SoundClip equalFXClip;
    AudibleSound reListenSound;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        equalFXClip = sManager.addSound(equalFXsound, "SFX");

        // One voice clip per attribute; since indexRnd goes up to 3, speechFX needs at least four
        // entries.
        speechFXClip = new SoundClip[speechFX.Length];

        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
        }

        sManager.getLayerByName("BACKGROUND").Volume
            = EduUtils.Interface.Data.SaveDataManager.getInstance()
            .backgroundVolume;
        sManager.getLayerByName("SFX").Volume 
            = EduUtils.Interface.Data.SaveDataManager.getInstance()
            .sfxVolume;
        sManager.getLayerByName("VOICE").Volume 
            = EduUtils.Interface.Data.SaveDataManager.getInstance()
            .voiceVolume;

        //eventos
        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;
        // Every card collider reports through the same handler, which finds the card again by its
        // position in cardsColliders.
        foreach (ObjectSequence card in cardsColliders)
        {
            card.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += ClickedCard;
        }
        // Vectors are built from x and y only, so z is 0; the hand dips 5.3 units and the bottom
        // row rises 5 units to come on screen.
        handInitialPosition = new Vector3(Hand.transform.position.x, Hand.transform.position.y);
        handOnCamPosition = new Vector3(Hand.transform.position.x, Hand.transform.position.y - 5.3f);

        topCardInitialPosition = new Vector3(topCardSequence.transform.position.x, topCardSequence.transform.position.y);
        bottomCardInitialPosition = new Vector3(bottomCards.transform.position.x, bottomCards.transform.position.y);
        bottomCardOnCamPosition = new Vector3(bottomCards.transform.position.x, bottomCards.transform.position.y + 5);

        // Deals the first round immediately.
        CheckInformation();
    }

    /// <summary>
    /// Replays the current question's clip if it is not already playing; the handle is replaced by
    /// each new round in CheckInformation.
    /// </summary>
    void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick == true)
        {
            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                {
                    reListenSound.Play();
                }
            }
            else
            {
                reListenSound = sManager.Play(speechFXClip[indexRnd]);
            }
        }
    }

    /// <summary>
    /// Results are decided only after the card reaches SelectedCardPositionGO, so canClick stays
    /// false from the click until the outcome's tweens finish.
    /// </summary>
    void ClickedCard(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick == true)
        {
            sManager.Play(clickFXClip);

            int targetIndex;
            // cardsColliders and bottomCardSequence are parallel arrays, so this index addresses
            // the same slot in both.
            targetIndex = Array.IndexOf(cardsColliders, target);

            canClick = false;
            index_2 = cardsColliders[targetIndex].CurrentChild.GetComponent<ZooInformation>();

            // Child 5 of a bottom card holds its information panel; children 0 to 3 are the
            // per-attribute highlights chosen by indexRnd.
            Transform infoActivated = bottomCardSequence[targetIndex].CurrentChild.transform.GetChild(5);

            // The collider is re-enabled only in the good branch, so after an equal or bad pick
            // the same card cannot be picked again this round.
            cardsColliders[targetIndex].GetComponent<BoxCollider2D>().enabled = false;

            bottomSelectedCard = bottomCardSequence[targetIndex].CurrentChild.transform.GetChild(indexRnd);
            bottomSelectedCard.GetComponent<SpriteRenderer>().sortingOrder = 12;

            var selectedCardInitialPosition = new Vector3(cardsColliders[targetIndex].transform.position.x, cardsColliders[targetIndex].transform.position.y);

            // GetComponentsInChildren includes child 5's own renderer at index 0, which is set
            // separately below, so the loops start at 1.
            var infoChildLayer = bottomCardSequence[targetIndex].CurrentChild.transform.GetChild(5).transform.GetComponentsInChildren<SpriteRenderer>();

            for (int i = 1; i < infoChildLayer.Length; i++)
            {
                if (i == 1 || i == 2)
                {
                    infoChildLayer[i].sortingOrder = 11;
                }
                else
                {
                    infoChildLayer[i].sortingOrder = 10;
                }
            }

            // Children 5 to 7 are lifted to orders 8, 6 and 7 while the card is shown; each
            // outcome lowers them to 2, 0 and 1.
            Transform selectedCardLayer = bottomCardSequence[targetIndex].CurrentChild.transform.GetChild(5);
            Transform selectedCardLayer_2 = bottomCardSequence[targetIndex].CurrentChild.transform.GetChild(6);
            Transform selectedCardLayer_3 = bottomCardSequence[targetIndex].CurrentChild.transform.GetChild(7);

            selectedCardLayer.GetComponent<SpriteRenderer>().sortingOrder = 8;
            selectedCardLayer_2.GetComponent<SpriteRenderer>().sortingOrder = 6;
            selectedCardLayer_3.GetComponent<SpriteRenderer>().sortingOrder = 7;

            cardsColliders[targetIndex].transform.DOScale(1.1f, 1).SetEase(Ease.OutBounce);
            // The card grows for 1 second, starts moving after 0.5 seconds and arrives at about
            // 1.5 seconds, when the highlight and info appear and the comparison runs.
            cardsColliders[targetIndex].transform.DOMove(SelectedCardPositionGO.position, 1).SetDelay(0.5f).SetEase(Ease.Linear).OnComplete(() =>
            {
                bottomSelectedCard.gameObject.SetActive(true);
                infoActivated.gameObject.SetActive(true);

                // Sends the card home after a 2-second delay in every outcome.
                cardsColliders[targetIndex].transform.DOMove(selectedCardInitialPosition, 1).SetDelay(2).SetEase(Ease.Linear);

                // Strictly higher wins; DoStart guarantees only the GoodPosition card, but any
                // other bottom card with a higher value counts as good too.
                if (index_2.zooInformation[indexRnd] > index.zooInformation[indexRnd])
                {
                    Debug.Log("Good Click");

                    sManager.Play(goodFXClip);

                    // A good answer starts a fresh deal history for the next round.
                    usedIndex.Clear();

                    Instantiate(goodFx, target.transform.position, Quaternion.identity);

                    // After 1 second the hand comes down, hides the attribute highlight and takes
                    // the top card back as its child before leaving.
                    Hand.transform.DOMove(handOnCamPosition, 1).SetDelay(1).SetEase(Ease.Linear).OnComplete(() =>
                    {

                        selectorCard.gameObject.SetActive(false);
                        topCardSequence.transform.parent = Hand.transform;

                        Hand.transform.DOMove(handInitialPosition, 1).SetEase(Ease.Linear);

                    });

                    topCardSequence.transform.DOMove(topCardInitialPosition, 1).SetDelay(2).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        selectedCardLayer.GetComponent<SpriteRenderer>().sortingOrder = 2;
                        selectedCardLayer_2.GetComponent<SpriteRenderer>().sortingOrder = 0;
                        selectedCardLayer_3.GetComponent<SpriteRenderer>().sortingOrder = 1;

                        for (int i = 1; i < infoChildLayer.Length; i++)
                        {
                            if (i == 1 || i == 2)
                            {
                                infoChildLayer[i].sortingOrder = 4;
                            }
                            else
                            {
                                infoChildLayer[i].sortingOrder = 3;
                            }
                        }

                        bottomSelectedCard.GetComponent<SpriteRenderer>().sortingOrder = 5;

                        bottomSelectedCard.gameObject.SetActive(false);

                        cardsColliders[targetIndex].transform.DOScale(1f, 1).SetEase(Ease.OutBounce);

                    });

                    // At about 5 seconds the bottom row slides off, then every collider and scale
                    // is reset and clicks reopen; on the last asked round the game finishes here.
                    bottomCards.transform.DOMove(bottomCardInitialPosition, 1).SetDelay(4).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        canClick = true;

                        for (int i = 0; i < cardsColliders.Length; i++)
                        {
                            cardsColliders[i].GetComponent<BoxCollider2D>().enabled = true;

                            // A zero-duration scale tween snaps each card back to size 1.
                            cardsColliders[i].transform.DOScale(1, 0).SetEase(Ease.Linear);
                        }

                        if (Asked >= toAsk)
                        {
                            StartCoroutine(OnFinishGame());
                        }
                    });

                    // The next round is dealt at 6 seconds, after the bottom row has left; if the
                    // game finished, canInvoke is already false and the call does nothing.
                    Invoke("CheckInformation", 6f);

                }
                else if (index_2.zooInformation[indexRnd] == index.zooInformation[indexRnd])
                {
                    // A tie costs no life; the card returns shrunk to 0.8 and stays unclickable.
                    Debug.Log("Combination equal");

                    sManager.Play(equalFXClip);

                    Instantiate(equalFX, target.transform.position, Quaternion.identity);

                    cardsColliders[targetIndex].transform.DOMove(selectedCardInitialPosition, 1).SetDelay(2).SetEase(Ease.Linear).OnComplete(() =>
                    {
                        selectedCardLayer.GetComponent<SpriteRenderer>().sortingOrder = 2;
                        selectedCardLayer_2.GetComponent<SpriteRenderer>().sortingOrder = 0;
                        selectedCardLayer_3.GetComponent<SpriteRenderer>().sortingOrder = 1;

                        for (int i = 1; i < infoChildLayer.Length; i++)
                        {
                            if (i == 1 || i == 2)
                            {
                                infoChildLayer[i].sortingOrder = 4;
                            }
                            else
                            {
                                infoChildLayer[i].sortingOrder = 3;
                            }
                        }

                        cardsColliders[targetIndex].transform.DOScale(0.8f, 1).SetEase(Ease.OutBounce);

                        bottomSelectedCard.gameObject.SetActive(false);

                        canClick = true;
                    });

                }
                else
                {
                    Debug.Log("Bad Click");

                    sManager.Play(badFXClip);

                    // The game ends when decreaseLifes returns 0.
                    if (lifes.decreaseLifes() == 0)
                    {
                        canClick = false;
                        // Stops the scheduled or later CheckInformation from dealing another
                        // round.
                        canInvoke = false;
                        die(0);
                    }
                    else
                    {
                        Instantiate(badFx, target.transform.position, Quaternion.identity);

                        cardsColliders[targetIndex].transform.DOMove(selectedCardInitialPosition, 1).SetDelay(2).SetEase(Ease.Linear).OnComplete(() =>
                        {
                            selectedCardLayer.GetComponent<SpriteRenderer>().sortingOrder = 2;
                            selectedCardLayer_2.GetComponent<SpriteRenderer>().sortingOrder = 0;
                            selectedCardLayer_3.GetComponent<SpriteRenderer>().sortingOrder = 1;

                            for (int i = 1; i < infoChildLayer.Length; i++)
                            {
                                if (i == 1 || i == 2)
                                {
                                    infoChildLayer[i].sortingOrder = 4;
                                }
                                else
                                {
                                    infoChildLayer[i].sortingOrder = 3;
                                }
                            }

                            cardsColliders[targetIndex].transform.DOScale(0.8f, 1).SetEase(Ease.OutBounce);

                            bottomSelectedCard.gameObject.SetActive(false);

                            canClick = true;
                        });
                    }

                }

            });
        }
    }

    /// <summary>
    /// Starts a round: picks the attribute and good slot, brings the hand, top card and bottom row
    /// on screen, deals until the good slot wins, then plays the question and hides every info
    /// panel.
    /// </summary>
    void CheckInformation()
    {
        if (canInvoke == true)
        {
            Asked++;

            // Random.Range with ints excludes the upper bound, giving 0 to 3 here and 0 to 4 for
            // GoodPosition, so bottomCardSequence needs at least five slots.
            indexRnd = UnityEngine.Random.Range(0, 4);
            GoodPosition = UnityEngine.Random.Range(0, 5);

            // The hand carries the top card down, then releases it so the card stays on screen
            // while the hand returns.
            topCardSequence.transform.parent = Hand.transform;

            Hand.transform.DOMove(handOnCamPosition, 1).SetEase(Ease.Linear).OnComplete(() =>
            {
                selectorCard.gameObject.SetActive(true);
                topCardSequence.transform.parent = null;
                Hand.transform.DOMove(handInitialPosition, 1).SetEase(Ease.Linear);
            });

            bottomCards.transform.DOMove(bottomCardOnCamPosition, 1).SetEase(Ease.OutExpo);

            // Redeals until the good card's value is strictly higher, e.g. top 40 against good 30
            // redeals, top 40 against good 55 is kept.
            do
            {
                DoStart();

                index = topCardSequence.CurrentChild.GetComponent<ZooInformation>();
                index_2 = bottomCardSequence[GoodPosition].CurrentChild.GetComponent<ZooInformation>();

            }
            while (index.zooInformation[indexRnd] >= index_2.zooInformation[indexRnd]);

            Debug.Log("Good index : " + GoodPosition);

            reListenSound = sManager.Play(speechFXClip[indexRnd]);

            canClick = true;

            // Highlight on the top card for the asked attribute, hidden again by the hand after a
            // good answer.
            selectorCard = topCardSequence.CurrentChild.transform.GetChild(indexRnd);

            for (int i = 0; i < bottomCardSequence.Length; i++)
            {
                infoDeactivated = bottomCardSequence[i].CurrentChild.transform.GetChild(5);
                infoDeactivated.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Deals one set of cards: a random top child, a different child for the good slot, and for
    /// every other slot a child not in usedIndex and not equal to the top or good index.
    /// </summary>
    void DoStart()
    {
        int topChildIndex = 0;
        int goodChildIndex = 0;

        // Top card indexes are drawn from the 0 to 19 range given to the Randomizer.
        topCardChildIndex = new Randomizer(0, 19, true);
        topChildIndex = topCardChildIndex.getRandom(false);
        topCardSequence.setCurrentChildIndex(topChildIndex);

        goodCardChildIndex = new Randomizer(bottomCardSequence[GoodPosition].children, true);
        // Indexes are compared as plain numbers, so the top card and the good card never share a
        // child index.
        do
        {
            goodChildIndex = goodCardChildIndex.getRandom(false);
        }
        while (goodChildIndex == topChildIndex);
        bottomCardSequence[GoodPosition].setCurrentChildIndex(goodChildIndex);

        for (int i = 0; i < bottomCardSequence.Length; i++)
        {
            if (i != GoodPosition)
            {
                bottomCardChildIndex = new Randomizer(bottomCardSequence[i].children, true);

                // With five slots, up to 8 carried entries, 3 from this deal plus the top and good
                // indexes can be excluded, so each bottom sequence needs at least 14 children or
                // this loop never ends.
                do
                {
                    bottomChildIndex = bottomCardChildIndex.getRandom(false);
                }
                while (usedIndex.Contains(bottomChildIndex) || bottomChildIndex == topChildIndex || bottomChildIndex == goodChildIndex);

                bottomCardSequence[i].setCurrentChildIndex(bottomChildIndex);
                usedIndex.Add(bottomChildIndex);
            }
        }

        // Four entries are added per deal, so the list reaches 12 on the third deal and is
        // cleared.
        if (usedIndex.Count >= 10)
        {
            usedIndex.Clear();
        }
    }

    IEnumerator OnFinishGame()
    {
        // A zero-second wait yields once before the game is closed with a good result.
        yield return new WaitForSeconds(0);

        canClick = false;
        canInvoke = false;

        Debug.Log("END GAME GOOD");

        die(1);
    }
}
