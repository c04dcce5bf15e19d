/*
 * Runs a missing-letter round game: each round shows a random word with one letter switched to its
 * hidden state, puts the matching letter on one of two signs and a different letter on the other.
 * Start registers sounds and tap handlers and calls putQ. SignClicked costs a life on a wrong
 * sign, or walks the pig toward the right one. PiggyWalkComplete then either ends the game with
 * die(1) or resets the pig and calls putQ again. canClick keeps taps out while the pig moves.
 */
using UnityEngine;
using EduUtils.GameUtil;
using DG.Tweening;
using System.Collections.Generic;
using EduUtils.Visual;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface.Data;
using EduUtils.Interface;

public class PiggyInTheWoods : MainGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip goodFX;
	public AudioClip badFX;

	public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;

	public Animator piggyAnimator;
	public Transform piggyTransform;
    public ObjectSequence[] signs;
	public ObjectSequence word;

	public MultiDimensionalSpriteArray[] wordLetters;

	public Transform middlePointToWalk;
        public Transform leftPointToWalk;
        public Transform rightPointToWalk;
        public Transform piggyPositionToStop;
	public bool canClick;

	public float piggyWalkSpeed = 2f;

	/// <summary>
	/// Number of rounds; asked rises at the start of each round in putQ, so with 5 the game ends
	/// after the fifth correct walk.
	/// </summary>
	public int toAsk = 5;
	private int asked;

	private int goodSignIndex;
	private int currentWordIndex;
	private int letterToHideIndex;

	private Randomizer rndSignLetter;
	private Randomizer rndWord;

	/// <summary>
	/// Signs already tapped wrongly this round; putQ replaces the list, so each wrong sign costs at
	/// most one life per round.
	/// </summary>
	private List<GameObject> alreadyClicked;

	private Vector3 piggyInitialPosition;

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;

	void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");



		sManager.getLayerByName("BACKGROUND").Volume = (SaveDataManager.getInstance().backgroundVolume);
		sManager.getLayerByName("SFX").Volume = (SaveDataManager.getInstance().sfxVolume);
		sManager.getLayerByName("VOICE").Volume = (SaveDataManager.getInstance().voiceVolume);

		for(int i = 0 ; i < signs.Length ; i++)
			signs[i].gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent +=   SignClicked;
		

		// Wrong letters are drawn as indexes from the first sign's children but applied to either
		// sign, so both signs need their letters in the same order.
		rndSignLetter = new Randomizer(signs[0].children, true);

		rndWord = new Randomizer(word.children, true);

		piggyInitialPosition = piggyTransform.position;


		putQ();
	}

    void SignClicked(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.click && canClick && !alreadyClicked.Contains(target.gameObject))
        {
			// Position of the tapped sign in signs; it decides the answer check and, on a good
			// tap, whether the pig heads to the left (0) or right point.
			int clickedSignIndex = System.Array.IndexOf(signs, target);

            if (clickedSignIndex == goodSignIndex)
            {
				canClick = false;

				Debug.Log("GOOD CLICK");

				sManager.Play(goodFXClip);
                
                
                    
                // State 0 shows the letter again; putQ switched it to state 1.
                wordLetters[currentWordIndex][letterToHideIndex].setCurrentChildIndex(0);
                Instantiate(goodEffectPrefab, new Vector3(target.transform.position.x, target.transform.position.y + 0.5f, 0), Quaternion.identity);


				piggyAnimator.Play("walk", 0);

                // Two-phase walk: for piggyWalkSpeed seconds the pig shrinks to 0.8 and rises to
                // the middle point, then it shrinks to 0.3 and moves to the side point over twice
                // as long. With the default 2 the walk ends after 6 seconds in PiggyWalkComplete.
                piggyTransform.DOScale(Vector3.one * 0.8f,        piggyWalkSpeed).SetEase(Ease.InQuad);
                piggyTransform.DOMoveY(middlePointToWalk.position.y, piggyWalkSpeed).SetEase(Ease.InQuad);
                piggyTransform.DOScale(Vector3.one * 0.3f, piggyWalkSpeed * 2f).SetEase(Ease.Linear).SetDelay(piggyWalkSpeed);
                piggyTransform.DOMove(clickedSignIndex == 0 ? leftPointToWalk.position : rightPointToWalk.position, piggyWalkSpeed * 2f).SetEase(Ease.Linear).SetDelay(piggyWalkSpeed).OnComplete(PiggyWalkComplete);
            }
            else
            {
				Debug.Log("BAD CLICK");
		
				sManager.Play(badFXClip);

				// decreaseLifes returns the lives left; at zero, taps lock and the game ends lost,
				// though the effect and list entry below still happen.
				if (lifeHUD.decreaseLifes() == 0)
				{
					canClick = false;
					die(0);
				}
				Instantiate(badEffectPrefab, new Vector3(target.transform.position.x, target.transform.position.y+0.5f, 0), Quaternion.identity);
				alreadyClicked.Add(target.gameObject);                
			}

        }
    }

	void PiggyWalkComplete()
	{
		// asked already counts the round just finished, so reaching toAsk means every round was
		// answered.
		if(asked >= toAsk)
		{	
			Debug.Log("END GAME GOOD");
			die(1);
			return;
		}

		// Undo the walk's position and scale so the next approach starts from the start point.
		piggyTransform.position = piggyInitialPosition;
		piggyTransform.localScale = Vector3.one;

		putQ();
	}

	void putQ()
	{
		asked++;
		alreadyClicked = new List<GameObject>();

		currentWordIndex = rndWord.getRandom();
		word.setCurrentChildIndex(currentWordIndex);

		if (wordLetters[currentWordIndex].Length == 1)
			letterToHideIndex = 0;
		else
			letterToHideIndex = Random.Range(0, wordLetters[currentWordIndex].Length);

		wordLetters[currentWordIndex][letterToHideIndex].setCurrentChildIndex(1);

		// The correct letter goes on sign 0 or 1 with even odds; the other sign gets the wrong
		// one.
		goodSignIndex = Random.value > 0.5f ? 0 : 1;
		int goodChildIndex = 0;
		// The sign child whose name equals the hidden letter's first child name is the correct
		// one; with no match, child 0 is used.
		for(int i = 0 ; i < signs[goodSignIndex].transform.childCount ; i++)
		{
			if(signs[goodSignIndex].transform.GetChild(i).name ==  wordLetters[currentWordIndex][letterToHideIndex].transform.GetChild(0).name)
			{
				goodChildIndex = i;
				break;
			}
		}
		signs[goodSignIndex].setCurrentChildIndex(goodChildIndex);

		Debug.Log("good letter: " + signs[goodSignIndex].CurrentChild.name); 

		int badSignIndex = goodSignIndex == 0 ? 1 : 0;
		int badChildIndex;
		do
		{
			badChildIndex = rndSignLetter.getRandom();
		}while (badChildIndex == goodChildIndex);

		signs[badSignIndex].setCurrentChildIndex(badChildIndex);
		
		piggyAnimator.Play("walk", 0);
        // The pig walks to the stop point in 1 second; only then does idle play and canClick open
        // the round.
        piggyTransform.DOMoveY(piggyPositionToStop.position.y, 1f).SetEase(Ease.OutQuad).OnComplete(()=>
        {
			piggyAnimator.Play("idle", 0);
            canClick = true;
        });
	}
}
