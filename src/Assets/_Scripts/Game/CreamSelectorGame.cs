/*
 * Runs a letter-to-jar matching game in rounds. Each question picks a letter and gives the jars
 * one image whose name starts with that letter plus three non-matching images, shuffles them and
 * plays the letter's voice. After that clip ends, the jars pop in one by one and each plays its
 * own voice, and only then are clicks allowed. A correct click hides the jars, and the last hide
 * tween starts the next question or calls die(1) after toAsk questions. A wrong click costs a
 * life, and die(0) is called at zero lives.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using EduUtils.Sound;
using EduUtils.GameUtil;
using EduUtils.Common;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.Visual;

public class CreamSelectorGame : MainGameScript {
	
	/// <summary>
	/// decreaseLifes returns the lives left; zero ends the game as a loss.
	/// </summary>
	public LifeHUD lifeHUD;

	public AudioClip goodFXsound, badFXsound;
	/// <summary>
	/// Indexed by letters.CurrentChildIndex and by each jar's creems.CurrentChildIndex, so clip
	/// order must match those sequences.
	/// </summary>
	public AudioClip[] letterSpeechFX, jarSpeechFX;

	public GameObject relistenLetterButton;

	public ParticleSystemCleaner goodEffectPrefab;
	public CreamScript[] creams;

	public ObjectSequence letters;

	private Randomizer letterRandom;

	[ReadOnly]
	public bool canClick = false;
	/// <summary>
	/// Rebuilt in each question; a jar listed here ignores further clicks, so a wrong jar costs
	/// only one life.
	/// </summary>
	private List<GameObject> alreadyClicked;

	private SoundManager sManager;

	private SoundClip goodFXClip, badFXClip;
	private SoundClip[] letterSpeechFXClip, jarSpeechFXClip;

	/// <summary>
	/// Handles of the latest letter and jar voices; replays check both so voices do not overlap.
	/// </summary>
	private AudibleSound reListenLetterSound, reListenJarSound;
	private bool canRelistenLetter = false;

	[ReadOnly]
	public int asked = 0;
	public int toAsk = 5;

	// Use this for initialization
	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		goodFXClip = sManager.addSound(goodFXsound, "SFX");
		badFXClip = sManager.addSound(badFXsound, "SFX");

		// Parallel arrays, so one index selects both the inspector clip and its registered
		// SoundClip.
		letterSpeechFXClip = new SoundClip[letterSpeechFX.Length];
		for(int i = 0; i < letterSpeechFX.Length; i++) {
			letterSpeechFXClip[i] = sManager.addSound(letterSpeechFX[i], "VOICE");
		}

		jarSpeechFXClip = new SoundClip[jarSpeechFX.Length];
		for(int i = 0; i < jarSpeechFX.Length; i++) {
			jarSpeechFXClip[i] = sManager.addSound(jarSpeechFX[i], "VOICE");
		}

		sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
		sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
		sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;

		//Listener
		relistenLetterButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenLetterButtonClicked;
		
		foreach(CreamScript c in creams) {
			c.ListenClicked += Cream_ListenClicked;
			c.JarClicked += Cream_JarClicked;

			// Jars start tilted 30 degrees at zero scale; showCreams tweens them upright to unit
			// scale, hideCreams back.
			c.gameObject.transform.set2DRotation(30);
			c.transform.localScale = Vector3.zero;
		}

		letterRandom = new Randomizer(letters.children, false);

		putQ();
	}

	void RelistenLetterButtonClicked(GameObject target, EduUtils.Events.MouseEventType type) {
		// Enabled only once showCreams finishes, and cleared again after a correct click.
		if(!canRelistenLetter) {
			return; 
		}

		if(type == EduUtils.Events.MouseEventType.MOUSE_UP) {
			if(canClick) {
				// With both handles set, the letter replays only when neither voice is playing.
				if(reListenLetterSound != null && reListenJarSound != null) {
					if(!reListenLetterSound.isPlaying && !reListenJarSound.isPlaying) {
						reListenLetterSound.Play();
					}
				} else {
					reListenLetterSound = sManager.Play(letterSpeechFXClip[letters.CurrentChildIndex]);
				}
			}
		}
	}

	void putQ() {
		// New list per question, so jars clicked wrongly before become clickable again.
		alreadyClicked = new List<GameObject>();

		letters.setCurrentChildIndex(letterRandom.getRandom(false));

		//Verefy which are correct Jars
		List<int> yep = new List<int>();
		List<int> nope = new List<int>();
		// Indices found in the first jar's sequence are applied to every jar's creems, so all jars
		// must order their children alike.
		GameObject[] children = creams[0].creems.children;
		for(int i = 0; i < children.Length; i++) {
			// Case-insensitive prefix test: for a letter named "b", an image named "Banana" goes
			// to yep.
			if(children[i].name.ToUpper().StartsWith(letters.CurrentChild.name.ToUpper())) {
				yep.Add(i);
			} else {
				nope.Add(i);
			}
		}

		//Create an array of 4 elements with one guaranteed correct jar and the other 3 are only guaranteed uniques (of course if is Unique)
		int[] choices = new int[4];
		choices[0] = yep.Count == 0 ? yep[0] : yep[new Randomizer(yep, false).getRandom(false)];
		Randomizer wrongRandomizer = new Randomizer(nope, false);
		for(int i = 0; i < 3; i++) {
			choices[i + 1] = nope[wrongRandomizer.getRandom(false)];
		}

		Debug.Log("Choices in original order: " + ArrayUtils.ArrayToString(choices));

		ArrayUtils.randomize(ref choices);

		Debug.Log("Choices in random order: " + ArrayUtils.ArrayToString(choices));

		// choices has four entries, one per jar.
		for(int i = 0; i < creams.Length; i++) {
			creams[i].creems.setCurrentChildIndex(choices[i]);
		}

		Debug.Log("Litera " + letters.CurrentChild.name);
		reListenLetterSound = sManager.Play(letterSpeechFXClip[letters.CurrentChildIndex]);
		// Jars start appearing only after the letter clip's length has passed.
		StartCoroutine(showCreams(reListenLetterSound.Length));
		asked++;
	}

	IEnumerator showCreams(float delay) {
		// For each jar: scale over 0.5s, start the rotation 0.25s later, and 0.25s after that play
		// its voice and wait its length. With four 1s clips, that is 6s in total.
		yield return new WaitForSeconds(delay);

		for(int i = 0; i < creams.Length; i++) {
			creams[i].transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.Linear);
			yield return new WaitForSeconds(0.25f);
			creams[i].transform.DORotate(Vector3.zero, 1f).SetEase(Ease.OutBounce);
			yield return new WaitForSeconds(0.25f);
			reListenJarSound = sManager.Play(jarSpeechFXClip[creams[i].creems.CurrentChildIndex]);
			yield return new WaitForSeconds(reListenJarSound.Length);
		}

		canRelistenLetter = true;
		canClick = true;
	}

	void hideCreams() {
		for(int i = 0; i < creams.Length; i++) {
			// Staggered by 0.25s per jar: jar 3 starts at 0.75s, and its 1s rotation ends at
			// 1.75s, the latest of all tweens.
			creams[i].transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.Linear).SetDelay(0.25f * i);
			var t2 = creams[i].transform.DORotate(new Vector3(0, 0, 30), 1f).SetEase(Ease.OutBounce).SetDelay(0.25f * i);

			// Only this tween's completion advances the game, because it ends last.
			if(i == creams.Length - 1) {
				t2.OnComplete(doneLastHide);
			}
		}
	}

	void doneLastHide() {
		if(asked < toAsk) {
			putQ();
		} else {
			Debug.Log("end game good!");
			die(1);
		}
	}

	void Cream_JarClicked(CreamScript target) {
		if(!canClick) {
			return;
		}

		if(alreadyClicked.Contains(target.gameObject)) {
			return;
		}

		// Only the first character, uppercased, is compared with the letter's full name, so the
		// letter object's name must be exactly that single uppercase character.
		string tryed = target.creems.CurrentChild.name.ToCharArray()[0].ToString().ToUpper();

		if(letters.CurrentChild.name == tryed) {
			Debug.Log("Good click!");
			sManager.Play(goodFXClip);
			// Both flags are cleared so nothing can be clicked or replayed while the jars hide.
			canClick = false;
			canRelistenLetter = false;
			alreadyClicked.Add(target.gameObject);
			Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
			hideCreams();
		} else {
			Debug.Log("Bad click!");
			sManager.Play(badFXClip);
			alreadyClicked.Add(target.gameObject);
			if(lifeHUD.decreaseLifes() == 0) {
				canClick = false;
				die(0);
			}
		}
	}

	void Cream_ListenClicked(CreamScript target) {
		if(!canClick) {
			return;
		}

		if(reListenLetterSound != null && reListenJarSound != null) {
			if(!reListenLetterSound.isPlaying && !reListenJarSound.isPlaying) {
				reListenJarSound = sManager.Play(jarSpeechFXClip[target.creems.CurrentChildIndex]);
			}
		} else {
			reListenJarSound = sManager.Play(jarSpeechFXClip[target.creems.CurrentChildIndex]);
		}
	}
}
