/*
 * Runs a listening game. A spoken syllable plays, the player clicks the bottle showing that
 * syllable, and the bottle flies to a dirt spot, explodes and hides the spot. Start registers
 * sounds and click handlers, then putQ chooses which spots are dirty. GetNewSyllabeIndex hands
 * each caller a syllable not already in use and, while no target is set, picks the target from
 * recently started bottles and plays it. A good click freezes the other bottles until
 * ExplodeBottle restarts them. Wrong clicks cost a life, and the game ends when lives reach zero
 * or rndSpot runs out of spots.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Interface.Data;
using EduUtils.GameUtil;
using EduUtils.Sound;
using System.Collections.Generic;

public class DecolorizeBear : MainGameScript {


	public LifeHUD lifeHUD;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip clickFX;
	public AudioClip[] speechFX;


	public ParticleSystemCleaner goodEffectPrefab;
	public ParticleSystemCleaner badEffectPrefab;


	public GameObject relistenButton;

	public ObjectSequence bearHead;
	
	public GameObject[] bottles;
	public GameObject[] spots;
		
	public Transform[] upPositions;
	public Transform[] downPositions;
	
	/// <summary>
	/// Clamped to spots.Length in Start, because putQ picks that many entries from spots.
	/// </summary>
	public int numberOfDirtSpots = 7;
	public float BottleMoveToDirtTime = 1;
	/// <summary>
	/// For example, with 3 the head advances on the 3rd, 6th and 9th explosion.
	/// </summary>
	public int bearHeadChangeAfterNrSpots = 3;
	
	public bool canClick;
	/// <summary>
	/// Syllable indexes currently handed out. GetNewSyllabeIndex adds to it and
	/// RemoveSyllabeFromUsedList takes away.
	/// </summary>
	[HideInInspector]	public List<int> usedSyllabeIndexes;

	Randomizer rndSyllabe;
	Randomizer rndSpot;

	int goodSyllabeIndex;
	public int bearHeadChangeNr;
	/// <summary>
	/// True while no target syllable is chosen. It is cleared when one is picked and set again when
	/// the target's bottle explodes.
	/// </summary>
	bool canSetupGoodSyllabe = true;
	
	
	SoundManager sManager;
	SoundClip goodFXClip, badFXClip, clickFXClip;
	SoundClip[] speechFXClip;
    AudibleSound reListenSound;

    List<GameObject> spotsInUse = new List<GameObject>();
    /// <summary>
    /// False from a good click until SetupGoodSyllabeIndex picks the next target, so the old
    /// syllable can't be replayed during the flight.
    /// </summary>
    bool canListenToSound = true;

    // Use this for initialization
    void Start () {

		SoundManager.reset();
		
		sManager = SoundManager.getInstance();
		
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		clickFXClip = sManager.addSound(clickFX, "SFX");
		speechFXClip = new SoundClip[speechFX.Length];
		for (int i=0; i<speechFX.Length; i++)
		{
			speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
		}
		
		sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
		sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
		sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;
		
		relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

		foreach (GameObject bottle in bottles) {
			bottle.GetOrAddComponent<MouseEventSystem>().MouseEvent += BottleClicked;
		}
		
		usedSyllabeIndexes = new List<int>();
		rndSyllabe = new Randomizer(spots, true);
		if (numberOfDirtSpots > spots.Length) {
			numberOfDirtSpots = spots.Length;
		}
		// Runs after the clamp, so the loop in putQ never takes more entries than spots holds.
		putQ();
	}
	
	void RelistenButtonClicked(GameObject target, MouseEventType type)
	{
        if (!canListenToSound)
            return;

		switch(type){
		case MouseEventType.MouseDown:
			if (canClick)
			{
                // An existing handle is replayed only once it has stopped, so repeated clicks
                // don't stack voices.
                if (reListenSound != null)
                {
                    if (!reListenSound.isPlaying)
                    {
                        reListenSound.Play();
                    }
                }
                else
                {
                    reListenSound = sManager.Play(speechFXClip[goodSyllabeIndex]);
                }
			}
			break;							
		default:
			break;
		}
	}
	
	void BottleClicked(GameObject target, MouseEventType type)
	{
		switch(type){
		case MouseEventType.MouseDown:
			if (canClick)
			{
				BottleController targetController = target.GetComponent<BottleController>();
	
				//verific daca apasa de 2 - 3 ori pe o sticla, sa nu se poata
				if (!targetController.canBeClicked)
					return;
	
				//CLICK DE BINE
				int targetSyllabe = targetController.bottleSyllabe.CurrentChildIndex;
				// The bottle is correct when the child index it shows equals the target chosen in
				// SetupGoodSyllabeIndex.
				if (targetSyllabe == goodSyllabeIndex)
				{
					Debug.Log("GOOD CLICK");
					sManager.Play(clickFXClip);
					
					targetController.canBeClicked = false;
                    canListenToSound = false;
                    // Detached so no further clicks reach this bottle during its flight.
                    // ExplodeBottle reattaches it.
                    target.GetComponent<MouseEventSystem>().MouseEvent -= BottleClicked;
					// Kills running tweens without completing them, so the DOMove below is the
					// only motion.
					target.transform.DOKill(false);
	
                    //oprim toate sticlele
					foreach (GameObject bottle in bottles) {
						if (bottle == target)
						{
							continue;
						}

						bottle.GetComponent<BottleController>().StopInvoke();
						bottle.transform.DOKill(false);
						bottle.SetActive(false);
					}
                    
                    //trimit sticla SPRE SPOT
					int spotToClean = rndSpot.getRandom();                
                    // The shake is delayed by BottleMoveToDirtTime, so it starts on arrival. The
                    // explosion fires when the shake ends, about BottleMoveToDirtTime + 0.5 s
                    // after the click.
                    target.transform.DOMove(spotsInUse[spotToClean].transform.position, BottleMoveToDirtTime).SetEase(Ease.Linear);
                    target.transform.DOShakeRotation(0.5f, 90, 10, 90, true).SetEase(Ease.Linear).SetDelay(BottleMoveToDirtTime).OnComplete(() =>
                    {
                        ExplodeBottle(target, spotToClean);
                    });
				}
				else
				{
					Debug.Log("BAD CLICK");
					sManager.Play(badFXClip);
					
					targetController.canBeClicked = false;
					ParticleSystemCleaner effect = Instantiate(badEffectPrefab, target.transform.position, Quaternion.identity);
					// Parented to the bottle so the effect follows its movement.
					effect.transform.parent = target.transform;
					
					// The return value is treated as the lives left. At zero, clicks stop and
					// die(0) reports the loss.
					if (this.lifeHUD.decreaseLifes()== 0){
						canClick = false;
						Debug.Log("END GAME BAD");

						die(0);
					}
				}
			}
			break;
		default:
			break;
		}
	}

	void ExplodeBottle(GameObject targetBottle, int spotToClean)
	{
		Instantiate(goodEffectPrefab, targetBottle.transform.position, Quaternion.identity);
		sManager.Play(goodFXClip);
		
		BottleController targetController = targetBottle.GetComponent<BottleController>();
		//remove syllabe from used list
		RemoveSyllabeFromUsedList(targetController.bottleSyllabe.CurrentChildIndex);
		// The syllable is freed first so it can be handed out again and, if it was the target, a
		// new target can be chosen.
		targetBottle.SetActive(false);
		
		//pornesc Invoke pentru toate sticlele, astfel ca va fi doar una!
		targetController.RestartMoving();

		foreach (GameObject bottle in bottles) {
			if (bottle == targetBottle)
			{
				continue;
			}
			
			bottle.GetComponent<BottleController>().RestartMoving();
		}
		
		//clean dirty spot - dezactivez pata
		spotsInUse[spotToClean].SetActive(false);
		
		//restart bottle ready to be clicked
		targetBottle.GetComponent<MouseEventSystem>().MouseEvent += BottleClicked;

		
		//change Bear Head;
		bearHeadChangeNr = bearHeadChangeNr + 1;
		if (bearHeadChangeNr >= bearHeadChangeAfterNrSpots)
		{
			bearHeadChangeNr = 0;
			
			//verific daca mai poate sa mearga sau sa mai fac un ON
			int nextIndex = bearHead.CurrentChildIndex + 1;
			// The head stops at its last child; later triggers only reset the counter.
			if ( nextIndex < bearHead.children.Length )
			{
				bearHead.setCurrentChildIndex(nextIndex);
			}			
		}

        if (!rndSpot.randomRule.hasNumbersLeft())
        {
            canClick = false;

            // Stops this component's pending Invoke calls, then kills tweens and detaches handlers
            // on every bottle so nothing moves or responds after die(1).
            CancelInvoke();
            foreach (GameObject bottle in bottles)
            {
                bottle.transform.DOKill(false);

                bottle.GetComponent<MouseEventSystem>().MouseEvent -= BottleClicked;
            }

            Debug.Log("END GAME GOOD");
            die(1);
        }

	}

    /// <summary>
    /// Picks numberOfDirtSpots entries from spots, hides every spot not picked, and builds rndSpot
    /// over the picked list. rndSpot's results index spotsInUse in BottleClicked.
    /// </summary>
    void putQ()
    {
        Randomizer tempRnd = new Randomizer(spots, true);
        //create spotsInUse
        for (int i = 0; i < numberOfDirtSpots; i++)
        {
            spotsInUse.Add(spots[tempRnd.getRandom()]);
        }
        
        //scot restul de pe scena
        foreach (GameObject spot in spots)
        {
            if (!spotsInUse.Contains(spot))
                spot.SetActive(false);
        }

        //creez Randomizerul pentru Spot
        rndSpot = new Randomizer(spotsInUse, false);
        canClick = true;
    }
	
	/// <summary>
	/// Redraws until the index is not in usedSyllabeIndexes. Callers need fewer indexes in use than
	/// values rndSyllabe can return, or the loop keeps drawing.
	/// </summary>
	public int GetNewSyllabeIndex()
	{
		int targetSyllabe;
		do {
			targetSyllabe = rndSyllabe.getRandom();
		} while (usedSyllabeIndexes.Contains(targetSyllabe));
		
		usedSyllabeIndexes.Add(targetSyllabe);

        SetupGoodSyllabeIndex();
        return targetSyllabe;
	}

	/// <summary>
	/// Candidates are only bottles whose tween is playing and at most 2 s in, so the spoken
	/// syllable belongs to a bottle near the start of its path. For example, bottles at 0.5 s and 3
	/// s leave only the first. With no candidate it returns with canSetupGoodSyllabe still true, so
	/// the next call retries.
	/// </summary>
	void SetupGoodSyllabeIndex()
	{
		if (canSetupGoodSyllabe)
		{	
			if (usedSyllabeIndexes.Count == 0)
				return;
			//pozitionez la start GoodSyllabele, pentru ca sa nu se autocorecteze urmatoarea
			List<int> availableSyllabes = new List<int>();

            for (int i = 0; i < bottles.Length; i++)
            {
                BottleController bottleController = bottles[i].GetComponent<BottleController>();
                Tweener tempTween = bottleController.thisTweener;
                // DOTween's Elapsed(true) counts time including loops.
                if (tempTween != null && tempTween.IsPlaying() && tempTween.Elapsed(true) <= 2)
                {
                    availableSyllabes.Add(bottleController.bottleSyllabe.CurrentChildIndex);
                }
            }
			
			if (availableSyllabes.Count == 0)
				return;
			
			//iau un element aleator
			goodSyllabeIndex = availableSyllabes[Random.Range(0, availableSyllabes.Count)];
			canSetupGoodSyllabe = false;
			Debug.Log("good syllabe: " + bottles[0].transform.GetChild(0).GetChild(goodSyllabeIndex));

            canListenToSound = true;
			//ascult sunetul
			reListenSound = sManager.Play(speechFXClip[goodSyllabeIndex]);
		}
	}
	
	public void RemoveSyllabeFromUsedList(int syllabeToRemove)
	{
		if (usedSyllabeIndexes.Contains(syllabeToRemove))
		{
			usedSyllabeIndexes.Remove(syllabeToRemove);
		}
		// Freeing the target's syllable lets the next GetNewSyllabeIndex call choose a new target.
		if (syllabeToRemove == goodSyllabeIndex)
		{
			canSetupGoodSyllabe = true;
		}			
	}
}
