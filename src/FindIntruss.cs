/*
 * Runs rounds where the player must click the one sign whose word comes from a different Words
 * child than the rest. DoStart picks the intruder position and the images. StartInvokeSigns then
 * drops the signs in one at a time, speaking each, before enabling clicks. A correct click reveals
 * the next sentence word, sends the signs back up through DoPosition and schedules the next
 * DoStart 3 s later. Once every sentence word is shown, DoFinish calls die(1). A wrong click
 * shrinks that sign and costs a life, and die(0) follows at zero lives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Interface.Data;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class FindIntruss : MainGameScript
{
    //prefabs ------------------------------------------
    public LifeHUD lifeHUD;
    public AudioClip goodFXsound;
    public AudioClip badFXsound;
    /// <summary>
    /// Indexed first by a Words child index and then by the image index inside that child, as the
    /// plays in RelistenButtonClicked and StartInvokeSigns show.
    /// </summary>
    public MultiDimensionalAudioclipArray[] speechFX;
    public Transform[] signsSequence;
	private Vector3[] signsInitialPosition;
    public ParticleSystemCleaner goodFX;
    public ParticleSystemCleaner badFX;
    public GameObject[] relistenButtons;
    public ObjectSequence[] Words;
    public GameObject[] Signs;
    public GameObject[] PositionGO;
    public GameObject[] SentenceWords;
    public AudioClip sentenceFx;

    // -------------------------------------------------------
    private int IntrusIndex;
    private int sentenceIndex;
    private int IntrusChildIndex;
    /// <summary>
    /// Start fills it with each sign's start position shifted down 6 units. Signs move there when a
    /// round starts and back to signsInitialPosition after a correct click.
    /// </summary>
    private Vector3[] signsScenePosition; //  semnele vin de sus - pozitiile erau deja setate in scena
    private Randomizer IntrusRnd = new Randomizer(0, 3, true);
    private SoundManager sManager;
    //sunetele
    private SoundClip goodFXClip, badFXClip;
    private SoundClip[][] speechFXClip;
    private SoundClip sentenceFxClip;
    private AudibleSound reListenSound;
    /// <summary>
    /// Once false, a pending DoStart skips the round setup and only resets sign scale and
    /// colliders.
    /// </summary>
    bool canInvoke = true;
    bool canClick = true;
    /// <summary>
    /// Kept apart from canClick and false until every sign has been spoken once.
    /// </summary>
    bool canRelistenSound;
    /// <summary>
    /// Image indexes already given to non-intruder signs. Their images stay distinct, and the list
    /// is cleared only after a correct click.
    /// </summary>
    List<int> existingItems = new List<int>();

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFXsound, "SFX");
        badFXClip = sManager.addSound(badFXsound, "SFX");
        sentenceFxClip = sManager.addSound(sentenceFx, "SFX");
        speechFXClip = new SoundClip[speechFX.Length][];
        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = new SoundClip[speechFX[i].elements.Length];
            for (int j = 0; j < speechFX[i].elements.Length; j++)
            {
                speechFXClip[i][j] = sManager.addSound(speechFX[i][j], "VOICE");
            }
        }        

        sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;


        foreach (GameObject button in relistenButtons)     
            button.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        foreach (GameObject sign in Signs)
            sign.GetOrAddComponent<MouseEventSystem>().MouseEvent += ValidateSequence;

		//Giving initial values to base Positions
		signsInitialPosition = new Vector3[signsSequence.Length];
		for (int i = 0; i < signsSequence.Length; i++)
		{
			signsInitialPosition[i] = signsSequence[i].transform.position;
		}	
		
		// Semnele vin de sus - luam pozitia initiala de jos si cream cea de sus
        signsScenePosition = new Vector3[signsSequence.Length];
        for (int i = 0; i < signsSequence.Length; i++)
            signsScenePosition[i] = new Vector3(signsSequence[i].transform.position.x, signsSequence[i].transform.position.y - 6);

        // Clicks stay off until StartInvokeSigns has spoken every sign.
        canClick = false;
        DoStart();
    }
    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (canClick && canRelistenSound)
                {
                    // The button's position in relistenButtons selects the Words entry, so both
                    // arrays must be in the same order.
                    int index = Array.IndexOf(relistenButtons, target);
                    int sentenceIndex = Words[index].CurrentChildIndex;
                    int imageIndex = Words[index].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex;
                    // A new Play starts only when no clip is playing; a click during playback does
                    // nothing.
                    if (reListenSound != null)
                    {
                        if (!reListenSound.isPlaying)
                            reListenSound = sManager.Play(speechFXClip[sentenceIndex][imageIndex]);
                    }
                    else
                    {
						reListenSound = sManager.Play(speechFXClip[sentenceIndex][imageIndex]);
                    }
                }
                break;
        }
    }
    private void ValidateSequence(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (canClick)
                {
                    // Signs and Words share indexes, and IntrusIndex is the intruder's position in
                    // both.
                    int index = Array.IndexOf(Signs, target);
					if(index != IntrusIndex)
					{
						target.transform.DOScale(0.8f, 1f).SetEase(Ease.OutElastic).SetDelay(1);
					}
					// The collider is disabled on either outcome, so each sign counts once per
					// round until DoStart re-enables it.
					Signs[index].GetComponent<BoxCollider2D>().enabled = false;
					if (index == IntrusIndex)
					{
					    Debug.Log("Good Click");
					    sManager.Play(goodFXClip);
						// Wrong signs shrink to 0.8 after a 1 s delay, while the correct one grows
						// to 1.2 at once.
						target.transform.DOScale(1.2f, 1f).SetEase(Ease.OutElastic); // daca nu se face va fi la 0.8f;
						Instantiate(goodFX, Words[index].transform.position, Quaternion.identity ); // instantiez particula full si o pornesc imediat
                        canRelistenSound = false;
                        canClick = false;
                        StartCoroutine(DoPosition());
						SentenceWords[sentenceIndex].transform.DOScale(1f, 1f).SetEase(Ease.OutElastic).SetDelay(1f);
						sentenceIndex++;
						// Scheduled even after the last word. canInvoke is cleared below before
						// the 3 s pass, so that call only resets scale and colliders.
						Invoke("DoStart", 3f);
						existingItems.Clear();
                        // For example, with three SentenceWords the third correct click raises
                        // sentenceIndex to 3 and ends the game.
                        if (sentenceIndex >= SentenceWords.Length)
                        {
                            canInvoke = false;
                            canClick = false;
                            sManager.Play(sentenceFxClip);
                            // DoFinish waits 4 s before calling die(1).
                            StartCoroutine("DoFinish", 0f);
                        }
                    }
                    else
                    {
                        Debug.Log("Bad Click");
                        sManager.Play(badFXClip);
						if (this.lifeHUD.decreaseLifes() == 0)
						{
							canClick = false;
							die(0);
						}                        
						Instantiate(badFX, Words[index].transform.position, Quaternion.identity); // instantiez particula full si o pornesc imediat
                    }
                }
                break;
        }
    }
    private void DoStart()
    {
        if (canInvoke == true)
        {
            // Ran becomes the Words child for every non-intruder sign.
            int Ran = 0;
            IntrusIndex = IntrusRnd.getRandom();
			// A fresh randomizer each round picks the intruder's group child.
			Randomizer localRanW = new Randomizer(Words[IntrusIndex].children, true);
            IntrusChildIndex = localRanW.getRandom();
            Words[IntrusIndex].setCurrentChildIndex(IntrusChildIndex);
            Debug.Log("Intrus position: " + IntrusIndex);

            ObjectSequence IntrusInSequenceWord = Words[IntrusIndex].CurrentChild.GetComponent<ObjectSequence>();
			Randomizer localRanIW = new Randomizer(IntrusInSequenceWord.children, true);
            IntrusInSequenceWord.setCurrentChildIndex(localRanIW.getRandom());
			
			Randomizer localWordRnd = new Randomizer(0, 7, true);
            // Redraws until Ran differs from the intruder's child. For example, an intruder at
            // child 2 and a draw of 2 forces another draw, so the intruder always differs from the
            // others.
            do {
				Ran = localWordRnd.getRandom();
			} while (IntrusChildIndex == Ran);
            
			
            for (int i = 0; i < Words.Length; i++)
            {
                if (i == IntrusIndex)
                    continue;
				
                Words[i].setCurrentChildIndex(Ran);
                ObjectSequence sequence = Words[i].CurrentChild.GetComponent<ObjectSequence>();

                Randomizer localWordsRnd = new Randomizer(sequence.children, true);
				int localRand;
				do {
                	localRand = localWordsRnd.getRandom();
				}
				while(existingItems.Contains(localRand));
				existingItems.Add(localRand);
                sequence.setCurrentChildIndex(localRand);
            }
			
		    // semnele  scale la 1
		    for (int i = 0; i < Signs.Length; i++)
                Signs[i].transform.DOScale(1f, 0f).SetEase(Ease.Linear);
            StartCoroutine(StartInvokeSigns());
        }
        // Runs whether or not canInvoke is set. A zero-duration DOScale restores scale 1 at once,
        // and colliders become clickable again.
        for (int i = 0; i < Signs.Length; i++)
		{
            Signs[i].transform.DOScale(1f, 0f).SetEase(Ease.Linear); // SEMNELE TREBUIE SA APARA LA FINAL CA MARI -IN CAZ CA NU S-AU MICŞORAT
			Signs[i].GetComponent<BoxCollider2D>().enabled = true;
		}
    }
    /// <summary>
    /// Uses the same index for signsSequence and Words, so both must list signs in the same order.
    /// </summary>
    IEnumerator StartInvokeSigns()
    {      
		//move signs down into the scene
		for (int i = 0; i < signsSequence.Length; i++)
		{
			signsSequence[i].DOMove(signsScenePosition[i], 1f).SetEase(Ease.InOutCubic);
			// Each sign starts a 1 s drop, waits 0.5 s, then speaks and waits the clip's full
			// length. For example, a 1.2 s clip makes that step take 1.7 s.
			yield return new WaitForSeconds(0.5f);
			int targetGoodOrBadIndex = Words[i].CurrentChildIndex;
			int targetImageIndex = Words[i].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex;
			reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
            yield return new WaitForSeconds(reListenSound.Length);
		}
		
        // Clicks and relisten open only after the last sign has been spoken.
        canRelistenSound = true;
        canClick = true;
    }
    IEnumerator DoPosition()
    {
        // The 1 s wait lets the scale tweens start first. The signs then rise from index 3 down to
        // 0, 0.5 s apart, so signsSequence needs at least four entries.
        yield return new WaitForSeconds(1f);
	    for(int i = 3; i>=0; i--)
		{
			signsSequence[i].DOMove(signsInitialPosition[i], 0.5f).SetEase(Ease.OutBack);
			yield return new WaitForSeconds(0.5f);
		}
    }
    IEnumerator DoFinish()
    {
        yield return new WaitForSeconds(4f);
        Debug.Log("END GAME GOOD");
		// Set again so that no pending DoStart sets up another round before or after die(1).
		canInvoke = false;
		die(1);
    }
}
