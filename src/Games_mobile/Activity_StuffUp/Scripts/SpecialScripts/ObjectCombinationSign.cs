/*
 * Runs a sequence game: a target item is shown and the player fills four slots, each tap dropping
 * a slot with a random picture from that item's series, the row being right only with pictures 1,
 * 2, 3 and 4 in order. ValidateSequence handles taps and calls DoStart, which picks a picture,
 * judges the previous slot and may lead to Reload through a bad effect. Each drop ends in
 * CheckCombination, which on a full match starts NewInstance and then SetAsNew for the next item.
 * canClick, foundBad, the stop flags and the slot colliders share the round state.
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using DG.Tweening;

using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface.Data;
using EduUtils.Interface;


public class ObjectCombinationSign : MainGameScript
{
    public AudioClip goodFX;
    public AudioClip clickFX;
    public AudioClip badFX;
    /// <summary>
    /// Voice clips per target item: [item][0] plays when the item appears and [item][picture] when
    /// that picture is dropped; Start mirrors this into speechFXClip.
    /// </summary>
    public MultiDimensionalAudioclipArray[] speechFX;
    public LifeHUD lifes;
    private Transform childComponent;
    private DOTweenAnimation TweenAnim;
    public ObjectSequence GoodSet;
    public ObjectSequence GoodWordSet;
    public ObjectSequence[] Setts;
    public ObjectSequence[] WordSetts;
    public GameObject[] ColliderObjects;
    public GameObject[] TransformPosition;
    public GameObject[] bottomPositions;
    public GameObject[] lacat;
    public GameObject effectPosition;
    public ParticleSystemCleaner CorrectStarsFX;
    public ParticleSystemCleaner badStarFX;

    private Randomizer godChildIndexRnd;
    private Vector3[] initialPositions;
    private Vector3 goodSetInitialPosition;
    private Vector3 LacatIntialPosition;
    private int targetIndex;
    [HideInInspector]public int goodChildIndex;
    [ReadOnly]
    public int Asked;
    HasImage hasImage;
    bool canClick = true;
    [HideInInspector]
    public int getChildIndex;
    /// <summary>
    /// Cleared once the last item is solved, so a pending delayed SetAsNew does nothing.
    /// </summary>
    private bool canInvoke = true;
    public int toAsk = 3;
    /// <summary>
    /// Target items already used this game, so no item repeats.
    /// </summary>
    List<int> goodItems = new List<int>();
    /// <summary>
    /// Pictures picked recently across all slots; emptied once it holds more than three.
    /// </summary>
    List<int> usedChildIndex = new List<int>();
    private bool onSettsComplete;
    private bool foundBad;
    /// <summary>
    /// One flag per slot 0 to 2: set means that slot is not yet judged this attempt; the check runs
    /// when the next slot is first filled.
    /// </summary>
    public bool stop_1 = true;
    bool stop_2 = true;
    bool stop_3 = true;

    /// <summary>
    /// Last picture picked, so no pick repeats right after usedChildIndex is emptied.
    /// </summary>
    int oldImageIndex = -1;

    	SoundManager sManager;
	SoundClip goodFXClip;
    SoundClip clickFXClip;
    SoundClip badFxClip;
	SoundClip[][] speechFXClip;

    void Start ()
	{
      SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        badFxClip = sManager.addSound(badFX, "SFX");
        speechFXClip = new SoundClip[speechFX.Length][];
        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = new SoundClip[speechFX[i].elements.Length];
            for (int j = 0; j < speechFX[i].elements.Length; j++)
            {
                speechFXClip[i][j] = sManager.addSound(speechFX[i][j], "VOICE");
            }
        }
        sManager.getLayerByName("BACKGROUND").Volume = (SaveDataManager.getInstance().backgroundVolume);
		sManager.getLayerByName("SFX").Volume = (SaveDataManager.getInstance().sfxVolume);
		sManager.getLayerByName("VOICE").Volume = (SaveDataManager.getInstance().voiceVolume);
        // Only the first slot starts clickable; DoStart opens the following slots in turn.
        for (int i = 1; i < ColliderObjects.Length; i++)
        {
            ColliderObjects[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        foreach(var game in ColliderObjects)
        {
            game.GetOrAddComponent<MouseEventSystem>().MouseEvent += ValidateSequence;
        }
        SetAsNew();

         
        Debug.Log("index:" + goodChildIndex);
    }
    void ValidateSequence(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.click&&canClick)
        {
            sManager.Play(clickFXClip);
            // The slot's index; Setts and WordSetts follow it, while TransformPosition is read one
            // entry further on because its entry 0 is where the target item lands.
            targetIndex = System.Array.IndexOf(ColliderObjects, target);
             hasImage = target.GetComponent<HasImage>();
            // An empty slot gets a picture and drops from its start; a filled slot first slides to
            // its bottom point, then InitSett gives it a new picture and drops it again.
            if (hasImage.HasAnImage == false)
            {
                canClick = false;
               DoStart();
               // Stop any running tween on the slot so the snap and new drop aren't overridden.
               DOTween.Kill(Setts[targetIndex].transform);
               Setts[targetIndex].transform.position = initialPositions[targetIndex];
               Setts[targetIndex].transform.DOMove(TransformPosition[targetIndex + 1].transform.position, 1f).SetEase(Ease.OutBounce).OnComplete(CheckCombination);

               hasImage.HasAnImage = true;
             
            }
            else
            {
                DOTween.Kill(Setts[targetIndex].transform);
               Setts[targetIndex].transform.position = TransformPosition[targetIndex+1].transform.position;
               Setts[targetIndex].transform.DOMove(bottomPositions[targetIndex + 1].transform.position, 0.5f).OnComplete(() =>
               {
                   InitSett();
               });

               canClick = false;
            }
        }

    }

    public void SetAsNew()
    {
        // canInvoke is false once the game is won, so the call delayed by NewInstance does nothing
        // then.
        if(canInvoke==true)
        {
            // Start positions are read on every call; NewInstance has already put everything back
            // before its delayed call runs.
            goodSetInitialPosition = GoodSet.transform.position;
            LacatIntialPosition = lacat[0].transform.position;
            initialPositions = new Vector3[Setts.Length];
            for (int i = 0; i < Setts.Length; i++)
            {
                initialPositions[i] = Setts[i].transform.position;
            }
            GoodSet.transform.DOMove(TransformPosition[0].transform.position, 1.5f).SetEase(Ease.OutBounce).OnComplete(() => { canClick = true; });
            godChildIndexRnd = new Randomizer(GoodSet.children, true);
            // Draw until the item is new this game; GoodSet needs at least toAsk children, or the
            // loop keeps drawing.
            do
            {
                goodChildIndex = godChildIndexRnd.getRandom();
            }
            while (goodItems.Contains(goodChildIndex));
            goodItems.Add(goodChildIndex);
            GoodSet.setCurrentChildIndex(goodChildIndex);

            // Inner index 0 is the start state; DoStart never picks it for a slot.
            GoodSet.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(0);

            GoodWordSet.setCurrentChildIndex(goodChildIndex);
            GoodWordSet.CurrentChild.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
            if (!GoodWordSet.gameObject.activeSelf)
            {
                GoodWordSet.gameObject.SetActive(true);
            }

            sManager.Play(speechFXClip[goodChildIndex][0]);

            // Every slot and word switches to the same item, so slot pictures come from that
            // item's series.
            for (int j = 0; j < Setts.Length; j++)
            { 
                Setts[j].setCurrentChildIndex(goodChildIndex);
                WordSetts[j].setCurrentChildIndex(goodChildIndex);    
            }
            
        }

    }
    void DoStart()
    {
        // Inner sequence of the tapped slot's item; its index is the picture shown.
        ObjectSequence currentChild = Setts[targetIndex].CurrentChild.GetComponent<ObjectSequence>();
        Randomizer getChildrens = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(currentChild.children, true);
        // Redraw until the picture is not 0, not in usedChildIndex and not the last pick.
        // usedChildIndex holds at most three entries at draw time, so up to four values are barred
        // and the series needs at least five children.
        do
        {
            getChildIndex = getChildrens.getRandom();
        } while (getChildIndex==0||usedChildIndex.Contains(getChildIndex)||getChildIndex==oldImageIndex);
        
        oldImageIndex = getChildIndex;
        currentChild.setCurrentChildIndex(getChildIndex);
        ObjectSequence wordSet = WordSetts[targetIndex].CurrentChild.GetComponent<ObjectSequence>();
        wordSet.setCurrentChildIndex(getChildIndex);

        if (!WordSetts[targetIndex].gameObject.activeSelf)
        {
            WordSetts[targetIndex].gameObject.SetActive(true);
        }

        // usedChildIndex is shared by all slots and empties on its fourth entry: picks 2, 4, 1, 3
        // clear it, leaving only 3 barred through oldImageIndex.
        usedChildIndex.Add(getChildIndex);
        if (usedChildIndex.Count>3)
        {
            usedChildIndex.Clear();
        }

        childComponent = GoodSet.CurrentChild.transform.GetChild(0);
        TweenAnim = childComponent.GetComponent<DOTweenAnimation>();
        sManager.Play(speechFXClip[goodChildIndex][getChildIndex]);
       
        // Filling a slot opens the next one and, from slot 1 on, closes the previous one, leaving
        // the current slot open for a new pick.
        if (targetIndex == 0)
        {
            // Picture 1 in the first slot makes the target item's first child fully opaque at once
            // and stops its tween animation.
            if (currentChild.CurrentChildIndex == 1)
            {
                childComponent.GetComponent<SpriteRenderer>().DOFade(1, 0).SetEase(Ease.Linear);
                
                if (TweenAnim != null)
                {
                    TweenAnim.DOKill();
                }
            }
            ColliderObjects[1].GetComponent<BoxCollider2D>().enabled = true;
        }
        else if (targetIndex == 1)
        {
            ColliderObjects[0].GetComponent<BoxCollider2D>().enabled = false;
            ColliderObjects[2].GetComponent<BoxCollider2D>().enabled = true;
            // Judge the previous slot once per attempt: slot 0 must show picture 1.
            if (stop_1)
            {
                stop_1 = false;
                if (Setts[targetIndex-1].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex == 1)
                {
                    Instantiate(CorrectStarsFX, Setts[targetIndex-1].transform.position, Quaternion.identity);
                }
                else
                {
                    // A wrong picture locks taps and costs a life; at zero lives the game ends
                    // lost, otherwise the bad effect's finish event leads to Reload.
                    canClick = false;
                    foundBad = true;
                    
                    sManager.Play(badFxClip);
                    if (lifes.decreaseLifes() == 0)
                    {
                    die(0);
                    return;
                    }
                    
                    ParticleSystemCleaner cl = Instantiate(badStarFX, Setts[targetIndex - 1].transform.position, Quaternion.identity);
                    cl.ParticleSystemDone += BadEffectDone;
                    return;

                }
            }
            
        }
        else if (targetIndex == 2)
        {
            ColliderObjects[1].GetComponent<BoxCollider2D>().enabled = false;
            ColliderObjects[3].GetComponent<BoxCollider2D>().enabled = true;
            if (stop_2)
            {
                stop_2 = false;

                // Slot 1 must show picture 2.
                if (Setts[targetIndex-1].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex == 2)
                {
                    Instantiate(CorrectStarsFX, Setts[targetIndex - 1].transform.position, Quaternion.identity);
                }
                else
                {
                    canClick = false;
                    foundBad = true;
                   
                    sManager.Play(badFxClip);
                    if (lifes.decreaseLifes() == 0)
                    {
                        die(0);
                        return;
                    }
                    ParticleSystemCleaner cl = Instantiate(badStarFX, Setts[targetIndex - 1].transform.position, Quaternion.identity);
                    cl.ParticleSystemDone += BadEffectDone;
                    return;
                }
                
            }
          

        }
        else if (targetIndex == 3)
        {
            ColliderObjects[2].GetComponent<BoxCollider2D>().enabled = false;
            if (stop_3)
            {
                stop_3 = false;
                // Slot 2 must show picture 3; slot 3 is judged only in CheckCombination.
                if (Setts[targetIndex-1].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex == 3)
                {
                    Instantiate(CorrectStarsFX, Setts[targetIndex - 1].transform.position, Quaternion.identity);
                }
                else
                {
                    canClick = false;
                    foundBad = true;
                   
                    sManager.Play(badFxClip);
                    if (lifes.decreaseLifes() == 0)
                    {
                        die(0);
                        return;
                    }
                    ParticleSystemCleaner cl = Instantiate(badStarFX, Setts[targetIndex - 1].transform.position, Quaternion.identity);
                    cl.ParticleSystemDone += BadEffectDone;
                    return;
                }
                
            }
            

        }
        

    }
    void BadEffectDone(ParticleSystemEvent target)
    {
        // Reload starts only once the bad effect has finished playing.
        StartCoroutine(Reload());
    }
    void InitSett()
    {
        DoStart();
        // The slot sits at its bottom point after sliding down, so it is snapped to its start
        // before dropping again.
        Setts[targetIndex].transform.position = initialPositions[targetIndex];
        Setts[targetIndex].transform.DOMove(TransformPosition[targetIndex+1].transform.position, 1f).SetEase(Ease.OutBounce).OnComplete(CheckCombination);
    }

   void CheckCombination()
    {
        // Runs after every drop; the answer is pictures 1, 2, 3, 4 in slots 0 to 3.
        ObjectSequence child0 = Setts[0].CurrentChild.GetComponent<ObjectSequence>();
        ObjectSequence child1 = Setts[1].CurrentChild.GetComponent<ObjectSequence>();
        ObjectSequence child2 = Setts[2].CurrentChild.GetComponent<ObjectSequence>();
        ObjectSequence child3 = Setts[3].CurrentChild.GetComponent<ObjectSequence>();

        if (child0.CurrentChildIndex == 1 && child1.CurrentChildIndex == 2 && child2.CurrentChildIndex == 3 && child3.CurrentChildIndex == 4)
        {
            
            Debug.Log("Ai finisat setul");

            sManager.Play(goodFXClip);
            canClick = false;
            // Mark every slot empty for the next item.
            for(int i=0;i<ColliderObjects.Length;i++)
            {
                hasImage = ColliderObjects[i].GetComponent<HasImage>();
                hasImage.HasAnImage = false;
            }
           
            lacat[0].transform.DOMove(lacat[1].transform.position, 2.0f).SetEase(Ease.Linear);
            Instantiate(CorrectStarsFX, effectPosition.transform.position, Quaternion.identity);
            // NewInstance waits four seconds, letting the lacat move and stars play before the
            // board resets.
            StartCoroutine(NewInstance());
            Asked++;

            // Asked counts solved items; on the last, the game ends won, canInvoke blocks the next
            // SetAsNew and all slots stop taking taps.
            if(Asked>=toAsk)
            { Debug.Log("END GAME GOOD");
                  canClick = false; die(1);
                 canInvoke = false;
                for(int i=0;i<ColliderObjects.Length;i++)
                {
                    ColliderObjects[i].GetComponent<BoxCollider2D>().enabled = false;
                }
            }
        }
        else
        {
            // While a wrong slot awaits Reload, taps stay locked.
            if (!foundBad)
            {
             canClick = true;
            }
        }

        // A slot still at picture 0 means the row is unfinished, and with the first three right
        // the last slot stays open for retries; any other full row turns off the last slot's
        // collider.
        if (child0.CurrentChildIndex == 0 || child1.CurrentChildIndex == 0 || child2.CurrentChildIndex == 0 || child3.CurrentChildIndex == 0)
        {
            onSettsComplete = false;
        }
        else if (child0.CurrentChildIndex == 1 && child1.CurrentChildIndex == 2 && child2.CurrentChildIndex == 3)
        {
            onSettsComplete = false;
        }
        else
        {
            onSettsComplete = true;
        }

        if (onSettsComplete)
        {
            if (!(child0.CurrentChildIndex == 1 && child1.CurrentChildIndex == 2 && child2.CurrentChildIndex == 3 && child3.CurrentChildIndex == 4))
            {
                ColliderObjects[3].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }
    /// <summary>
    /// Undoes a wrong attempt for the same target item: slots, words, flags, colliders and pictures
    /// return to their start while GoodSet keeps its item.
    /// </summary>
    IEnumerator Reload()
    {

        // One more second after the bad effect ends before the reset.
        yield return new WaitForSeconds(1f);

        Debug.Log("Bad Combination");
        for (int i = 0; i < Setts.Length; i++)
        {
                Setts[i].transform.position= initialPositions[i];
        }

        foreach (ObjectSequence word in WordSetts)
        {
            if (word.gameObject.activeSelf)
            {
                word.gameObject.SetActive(false);
            }
        }
        canClick = true;
        foundBad = false;
        stop_1 = true;
        stop_2 = true;
        stop_3 = true;
        ColliderObjects[0].GetComponent<BoxCollider2D>().enabled = true;
        for (int i = 1; i < ColliderObjects.Length; i++)
        {
            ColliderObjects[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        // Each slot goes back to the current item with inner picture 0, its start state.
        for (int i = 0; i < Setts.Length; i++)
           {
            Setts[i].setCurrentChildIndex(goodChildIndex);
            ObjectSequence wordSet = Setts[i].CurrentChild.GetComponent<ObjectSequence>();
            wordSet.setCurrentChildIndex(0);
        }
        for (int i = 0; i < Setts.Length; i++)
        {
            Setts[i].setCurrentChildIndex(goodChildIndex);
        }

        for (int i = 0; i < ColliderObjects.Length; i++)
        {
        hasImage = ColliderObjects[i].GetComponent<HasImage>();
        hasImage.HasAnImage = false;
        }
    }

    /// <summary>
    /// Resets the board after a solved item and schedules the next one.
    /// </summary>
    IEnumerator NewInstance()
    {
        yield return new WaitForSeconds(4f);
        // SetAsNew runs one second later, after the resets below have returned every object to its
        // start, which SetAsNew then records again.
        Invoke("SetAsNew", 1f);
        GoodWordSet.gameObject.SetActive(false);
        foreach (ObjectSequence word in WordSetts)
        {
            if (word.gameObject.activeSelf)
            {
                word.gameObject.SetActive(false);
            }
        }
        stop_1 = true;
        stop_2 = true;
        stop_3 = true;
        ColliderObjects[0].GetComponent<BoxCollider2D>().enabled = true;
        for (int i = 1; i < ColliderObjects.Length; i++)
        {
            ColliderObjects[i].GetComponent<BoxCollider2D>().enabled = false;
        }
        for (int i = 0; i < Setts.Length; i++)
        {
            Setts[i].setCurrentChildIndex(goodChildIndex);
            ObjectSequence wordSet = Setts[i].CurrentChild.GetComponent<ObjectSequence>();
            wordSet.setCurrentChildIndex(0);
        }
        // The target item and lacat[0] return to where the last SetAsNew recorded them.
        GoodSet.transform.position = goodSetInitialPosition;
        lacat[0].transform.position = LacatIntialPosition;
        for (int i = 0; i < Setts.Length; i++)
        {
            Setts[i].transform.position = initialPositions[i];
        }
    }
}
