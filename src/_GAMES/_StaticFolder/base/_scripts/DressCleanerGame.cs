/*
 * Runs a word-building game. Each word is an item child's name split on '-', and the player must
 * press the buttons holding its letter groups in order. Start registers sounds, builds the word
 * list and hooks the button handlers, then putQ poses a word on four or more buttons. doGrpClick
 * checks each press against currentWord.groups[currentClickIndex]. A finished word starts
 * moveVacuum, which clears one powder and then calls putQ again or ends with die(1); a wrong press
 * costs a life. asked, raised in putQ, ties each word to its powder.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using DG.Tweening;

using EduUtils.GameUtil;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;

public class DressCleanerGame : EduUtils.Interface.MainGameScript
{
	public LifeHUD lifeHUD;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip[] speechFX;
	public GameObject relistenButton;
	public GameObject[] letterPrefabs;
	public ObjectSequence[] buttons;
	public ObjectSequence items;
	public GameObject[] powders;
	public Transform vacuumArm;
	public ParticleSystemCleaner goodEffectPrefab;
	public ParticleSystemCleaner badEffectPrefab;
	public int toAsk = 6;
	public bool canClick = false;
	
	/// <summary>
	/// Counts the words posed so far, including the one on screen, since putQ raises it after
	/// setting up the question.
	/// </summary>
	[ReadOnly]public int asked = 0;
	private int currentClickIndex;
	
	private VacuumWord currentWord;
	private Randomizer wordRandom;
	private VacuumWord[] words;
	private List<GameObject> currentGroups;
	private List<GameObject> alreadyClicked;
	/// <summary>
	/// Prefab names, index-aligned with letterPrefabs, so a group string maps to the index of its
	/// prefab.
	/// </summary>
	private List<string> letters = new List<string>();
	
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;
	private SoundClip[] speechFXClip;
	private AudibleSound reListenSound;

	void Start ()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		
		speechFXClip = new SoundClip[speechFX.Length];
		for(int i=0; i<speechFX.Length;i++)
		{
			speechFXClip[i] = sManager.addSound(speechFX[i], "VOICE");
		}
		
		sManager.getLayerByName("BACKGROUND").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().backgroundVolume;
		sManager.getLayerByName("SFX").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().sfxVolume;
		sManager.getLayerByName("VOICE").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().voiceVolume;
		
		relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.RelistenButtonClicked;
		
		foreach(GameObject g in letterPrefabs)
		{
			letters.Add(g.name);
		}
		
		words = new VacuumWord[items.children.Length];
		for(int i=0; i<items.children.Length; i++)
		{
			words[i] = new VacuumWord(items.children[i].name);
		}
		
		foreach(ObjectSequence o in buttons)
		{
			o.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += this.doGrpClick;
		}
		
		wordRandom = new Randomizer(words, false);
		
		putQ();
	}
	
	private void RelistenButtonClicked(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.MouseDown)
		{
			if(canClick)
			{
				if(reListenSound != null)
				{
					if(!reListenSound.isPlaying)
					{
						reListenSound.Play();
					}
				}
				else
				{
					reListenSound = sManager.Play(speechFXClip[wordRandom.randomRule.getLastBlock()]);
				}
			}
		}
	}
	
	private void doGrpClick(ObjectSequence target, MouseEventType type)
	{
		if(type == MouseEventType.MouseDown)
		{
			if(canClick)
			{
				// Pressed buttons are ignored, so one wrong button costs at most one life unless
				// the loop below releases it again.
				if(!alreadyClicked.Contains(target.gameObject))
				{
					alreadyClicked.Add(target.gameObject);
					
					// This is also the index into currentGroups, because putQ parents group i
					// under buttons[i].
					int targetGrp = Array.IndexOf(buttons, target);
					
					if(currentGroups[targetGrp].name == currentWord.groups[currentClickIndex])
					{
						Debug.Log("good click");
						
						sManager.Play(goodFXClip);
						
						target.setCurrentChildIndex(1);
						
						currentClickIndex++;
						
						// Releases pressed buttons whose group, read from their child at index 2,
						// is still needed later in the word. For "ba-na-na", pressing "na" as
						// group 1 leaves currentClickIndex at 2, and groups[2] is "na", so that
						// button is removed and can be pressed again. The j-- keeps the scan
						// aligned after RemoveAt.
						for(int i=currentClickIndex;i<currentWord.groups.Length; i++)
						{
							for(int j=0; j<alreadyClicked.Count;j++)
							{
								if(alreadyClicked[j].transform.GetChild(2).name == currentWord.groups[i])
								{
									alreadyClicked.RemoveAt(j--);
								}
							}
						}
						
						Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
						
						if(currentClickIndex >= currentWord.groups.Length)
						{
							// asked already counts this word, so the first word clears powders[0].
							StartCoroutine(moveVacuum(powders[asked-1]));
							Debug.Log("word found!");
							
							canClick = false;
						}
					}
					else
					{
						Instantiate(badEffectPrefab, target.transform.position, Quaternion.identity);
						Debug.Log("bad click");
						
						sManager.Play(badFXClip);
						
						if(this.lifeHUD.decreaseLifes() == 0)
						{
							canClick = false;
							
							die(0);
						}
					}
				}
			}
		}
	}
	
	private IEnumerator moveVacuum(GameObject powder)
	{
		// The arm moves up or down to the powder's height, then across onto it, and each wait
		// matches its tween so the steps run in turn.
		float originalX = vacuumArm.transform.position.x;
		Vector3 targetPosition = vacuumArm.transform.position;
		targetPosition.y = powder.transform.position.y;
		
		vacuumArm.transform.DOMove(targetPosition, 0.5f).SetEase(Ease.Linear);
		
		yield return new WaitForSeconds(0.5f);
		
		targetPosition.x = powder.transform.position.x;
		
		vacuumArm.transform.DOMove(targetPosition, 0.8f).SetEase(Ease.Linear);
		
		yield return new WaitForSeconds(0.8f);
		
		SpriteRenderer powderRenderer = powder.GetComponent<SpriteRenderer>();
		Color targetColor = Color.white;
		targetColor.a = 0;
		
		powderRenderer.DOColor(targetColor, 0.5f).SetEase(Ease.Linear);
		
		yield return new WaitForSeconds(0.5f);
		
		targetPosition.x = originalX;
		
		vacuumArm.transform.DOMove(targetPosition, 0.8f).SetEase(Ease.Linear);

		// Waits 0.5 seconds of the 0.8-second return, so the next word appears while the arm is
		// still travelling back.
		yield return new WaitForSeconds(0.5f);
		
		if(asked<toAsk)
		{
			putQ();
		}
		else
		{
			Debug.Log("end game good!");
			die(1);
		}
	}
	
	private void putQ()
	{
		alreadyClicked = new List<GameObject>();
		
		currentClickIndex = 0;
		int wordIndex = wordRandom.getRandom(false);
		currentWord = words[wordIndex];
		items.setCurrentChildIndex(wordIndex);
		
		Randomizer lettersRandom = new Randomizer(letterPrefabs, false);
		List<int> pickedLetters = new List<int>();
		
		foreach(string g in currentWord.groups)
		{
			int groupIndex = letters.IndexOf(g);
			pickedLetters.Add(groupIndex);
			lettersRandom.randomRule.addBlock(groupIndex);
		}
		
		// Fills the picks up to four with other prefabs: a three-group word gets one filler and a
		// word of four or more groups gets none. buttons needs as many entries as there are picks.
		while(pickedLetters.Count < 4)
		{
			pickedLetters.Add(lettersRandom.getRandom(false));
		}
		
		ArrayUtils.randomizeList<int>(ref pickedLetters);
		
		if(currentGroups != null)
		{
			foreach(GameObject g in currentGroups)
			{
				Destroy(g);
			}
		}
		
		currentGroups = new List<GameObject>();
		
		for(int i=0; i<pickedLetters.Count;i++)
		{
			GameObject groupGO = Instantiate(letterPrefabs[pickedLetters[i]]);
			groupGO.transform.parent = buttons[i].transform;
			groupGO.transform.localPosition = Vector3.zero;
			
			// Clones get a "(Clone)" suffix, so the prefab name is restored for doGrpClick's
			// comparison with the word's groups.
			groupGO.name = letterPrefabs[pickedLetters[i]].name;
			
			this.currentGroups.Add(groupGO);
		}
		
		// Returns each button to state 0, which a good press had switched to state 1.
		foreach(ObjectSequence o in buttons)
		{
			o.setCurrentChildIndex(0);
		}
		
		Debug.Log("asking for: " + items.children[wordIndex].name);
		reListenSound = sManager.Play(speechFXClip[wordRandom.randomRule.getLastBlock()]);
		
		canClick = true;
		
		asked++;
	}
	
	private class VacuumWord
	{
		public string[] groups;
		
		public VacuumWord(string word)
		{
			this.groups = word.Split('-');
		}
	}
}
