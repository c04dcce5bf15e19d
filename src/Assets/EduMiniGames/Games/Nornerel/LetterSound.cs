/*
 * Runs a letter-sound quiz. Each round shows a word not yet used, animates its letter objects in
 * and plays the voice clip of one randomly chosen letter. Clicking the matching letter scores, and
 * after toAsk correct answers the game is won. A wrong click costs a life, and losing the last one
 * loses the game. canClick gates both letter clicks and the relisten button between rounds.
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Visual;
using System.Collections;

public class LetterSoundScript : MainGameScript
	{
    public LifeHUD lifeHUD;

    public AudioClip goodFXSound;
    public AudioClip badFXSound;
    public AudioClip[] speechFX;

    public ParticleSystemCleaner GoodFx;
    public ParticleSystemCleaner BadFx;

    public GameObject relistenButton;
    public ObjectSequence Words;
    public GameObject[] Letters;

    private Randomizer WordsChildIndex;
    private Randomizer GoodLetterIndex;
    private Transform[] LetterInteract;
    private int goodIndex;

    /// <summary>
    /// Word indices already asked; putQ redraws until it gets one not in this list, so no word
    /// repeats within a game.
    /// </summary>
    private List<int> DublicatedRange = new List<int>();

		/// <summary>
		/// Number of correct answers needed to win.
		/// </summary>
		private int toAsk = 7;

		[ReadOnly]
		public int asked;

    private Animator goodFruitAnim;

    private SoundManager sManager;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;
    private SoundClip[] speechFXClip;

    private AudibleSound reListenSound;

    private int speechIndex;

    [ReadOnly]
    public bool canClick = true;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFXSound, "SFX");
        badFXClip = sManager.addSound(badFXSound, "SFX");

        speechFXClip = new SoundClip[speechFX.Length];

        for (int i = 0; i < speechFX.Length; i++)
            speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");

        sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;


        relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        WordsChildIndex = new Randomizer(0, 29);
        putQ(); 
    }

    void putQ()
    {
        canClick = true;
        int randomIndex;

        do
        {
            randomIndex = WordsChildIndex.getRandom();
        } while (DublicatedRange.Contains(randomIndex));

        DublicatedRange.Add(randomIndex);

        Words.setCurrentChildIndex(randomIndex);
        // GetComponentsInChildren includes the parent's own Transform at index 0, which is why
        // letter loops start at 1 and index 0 is never the answer.
        LetterInteract = Letters[randomIndex].GetComponentsInChildren<Transform>();

        StartCoroutine(ShowLetters());

        GoodLetterIndex = new Randomizer(LetterInteract);
        // Theres is no 0
        do
        {
            goodIndex = GoodLetterIndex.getRandom();
        } while (goodIndex == 0);

        Debug.Log("Good index: " + goodIndex);

        // The voice clip is chosen by matching the letter object's name to a clip name.
        speechIndex = GetSpeechIndex(LetterInteract[goodIndex].name);

        Debug.Log(LetterInteract[goodIndex].name);

        // The returned handle is kept so the relisten button can replay this same clip.
        reListenSound = sManager.Play(speechFXClip[speechIndex]);
    }

    /// <summary>
    /// Linear search by clip name; if nothing matches, index 0 is returned.
    /// </summary>
    private int GetSpeechIndex(string letterName)
    {
        int index = 0;

        for(int i = 0; i < speechFX.Length; i++)
            if (speechFX[i].name == letterName)
            {
                index = i;
                break;
            }

        return index;
    }

    /// <summary>
    /// Ignored while canClick is false. A clip that is still playing is not restarted, a finished
    /// one is replayed, and a null handle starts a fresh play.
    /// </summary>
    private void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.MouseDown || !canClick)
            return;

        if (reListenSound != null)
        {
            if (!reListenSound.isPlaying)
                reListenSound.Play();
        }
        else
            reListenSound = sManager.Play(speechFXClip[speechIndex]);
    }

    /// <summary>
    /// Each letter, skipping the parent, scales up to 1 with an elastic ease over 1.5 s, 0.1 s
    /// apart. Its collider and click handler are added only after that wait, so letters become
    /// clickable one by one; with 5 letters the last is ready after 0.5 s.
    /// </summary>
    IEnumerator ShowLetters()
    {

        for (int i = 1; i < LetterInteract.Length; i++)
        {
            LetterInteract[i].transform.DOScale(1f, 1.5f).SetEase(Ease.OutElastic);

            yield return new WaitForSeconds(0.1f);

            LetterInteract[i].gameObject.AddComponent<CircleCollider2D>();
            LetterInteract[i].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += CheckLetterSound;

            LetterInteract[i].GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    private void CheckLetterSound(GameObject target, MouseEventType type)
    {
        if (type != MouseEventType.MouseDown || !canClick)
            return;

        // Finds which letter was clicked by locating its Transform in the array.
        int ind = System.Array.IndexOf(LetterInteract, target.transform);

        // The clicked letter's collider is switched off, so the same letter cannot be clicked
        // twice in a round.
        LetterInteract[ind].GetComponent<CircleCollider2D>().enabled = false;

        if (ind == goodIndex && canClick)
        {
            Debug.Log("Good Click");

            sManager.Play(goodFXClip);

            // Blocks further clicks until the next putQ sets canClick back to true.
            canClick = false;

            LetterInteract[ind].transform.DOScale(1.5f, 1f).SetEase(Ease.OutElastic);

            SpriteRenderer goodFruitSprite = LetterInteract[ind].GetComponent<SpriteRenderer>();

            goodFruitSprite.sortingOrder = 2;

            goodFruitAnim = LetterInteract[ind].GetComponent<Animator>();
            goodFruitAnim.enabled = true;
            goodFruitAnim.Play("fruitgood", 0);

            Instantiate(GoodFx, target.transform.position, Quaternion.identity);

            asked++;

						// After toAsk correct answers the game ends; otherwise the next question
						// comes 2 seconds later through Invoke by method name.
						if (asked >= toAsk) {
								StartCoroutine (FinishGame ());
						} 
						else
                Invoke("putQ", 2f);
        }
        else
        {
            Debug.Log("Bad Click");
            sManager.Play(badFXClip);

            // At zero lives clicking stops and the loss is reported. The bad effect and shrink
            // below still run, with the shrink to 0.8 starting after a 1 s delay.
            if (lifeHUD.decreaseLifes() == 0)
            {
                canClick = false;
                if (goodFruitAnim != null)
                    goodFruitAnim.enabled = false;
                die(0);
            }

            Instantiate(BadFx, target.transform.position, Quaternion.identity);

            LetterInteract[ind].transform.DOScale(0.8f, 1f).SetDelay(1f).SetEase(Ease.OutElastic);
        }
    }


		/// <summary>
		/// Waits a second so the good-letter animation can play before the win is reported.
		/// </summary>
		IEnumerator FinishGame()
		{
				yield return new WaitForSeconds(1f);
				Debug.Log("END GAME GOOD");
				goodFruitAnim.enabled = false;
				canClick = false;
				die (1);
		}
	}
