/*
 * Runs a leaf-picking game in rounds. DoStart raises the frog, picks a pair not used before and
 * one of its children as the answer, places the pair's word sprites at wordPosition and hooks
 * clicks on the current leaf collider set. WaterlilyClicked maps the clicked leaf to an index and
 * compares it with pairChildIndex. A match fades the words, which triggers TransformPosition to
 * move the leaves, and sends the frog away; DoStart runs again 0.2 seconds after the frog returns.
 * asked and leafsIndex advance together on each correct click, and after toAsk correct answers
 * OnFinish ends the game with die(1).
 */
using UnityEngine;
using System.Collections;
using EduUtils.GameUtil;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Common;

public class RedRidingHood : EduUtils.Interface.MainGameScript 
{
	public LifeHUD lifeHUD;
	public AudioClip goodFXsound;
	public AudioClip badFXsound;
	public ObjectSequence pairs;
	public ObjectSequence[] pairsChild;
	public GameObject RedRiding;
	public GameObject frog;
	public GameObject[] prefabs;
	public GameObject[] wordPosition;
	public GameObject[] leafsColliders;
	public GameObject leafCollObject;
	public GameObject[] pos;
	public GameObject bot;
	public Transform frogGOPOsition;
	public Animator RedRidingAnim;
	public ParticleSystemCleaner goodFx;
	public ParticleSystemCleaner badFx;
	
	private Randomizer pairsRandom;
	private Randomizer pairsChildRandom;
	private Vector3 frogPosition;
	private SpriteRenderer[] prefabRender;
	private int pairChildIndex;
	private int pairIndex;
	[ReadOnly]private bool canClick = true;
	[ReadOnly]private int asked = 0;
	private bool canInvoke = true;
	/// <summary>
	/// Pairs already shown, so DoStart redraws until it finds one that has not been used.
	/// </summary>
	private List<int> usedIndexes = new List<int>();
	/// <summary>
	/// Allows one penalised wrong click per round; DoStart sets it back to true.
	/// </summary>
	private bool inactive = true;
	private int leafsIndex;
	private int toAsk = 5;
	private Transform[] getCollider;
	private Vector3 initialPosition;
	private Vector3 frogInitialPosition;
	
	private SoundManager sManager;
	private SoundClip goodFXClip;
	private SoundClip badFXClip;

	// Use this for initialization
	void Start () 
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		
		goodFXClip = sManager.addSound(goodFXsound, "SFX");
		badFXClip = sManager.addSound(badFXsound, "SFX");
		
		sManager.getLayerByName("BACKGROUND").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().backgroundVolume;
		sManager.getLayerByName("SFX").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().sfxVolume;
		sManager.getLayerByName("VOICE").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().voiceVolume;
		
		DoStart();
		
		// Read after DoStart, but the frog's rise waits 0.5 seconds, so these are still the
		// untouched start positions.
		initialPosition = RedRiding.transform.position;
		frogInitialPosition = frog.transform.position;
	}
	
	void DoStart()
	{
		if(canInvoke)
		{
			getCollider = leafsColliders[leafsIndex].GetComponentsInChildren<Transform>();
			// Starts at 1 because GetComponentsInChildren includes the parent's own Transform at
			// index 0.
			for(int i = 1; i < getCollider.Length; i++)
			{
				getCollider[i].gameObject.GetOrAddComponent<MouseEventSystem>().MouseEvent += this.WaterlilyClicked;
			}
			
			inactive = true;
			// The frog rises 6.3 units, and clicks open only when it arrives.
			frogPosition = new Vector3(frog.transform.position.x, frog.transform.position.y + 6.3f);
			frog.transform.DOMove(frogPosition, 1).SetDelay(0.5f).SetEase(Ease.InOutSine).OnComplete(()=> { canClick = true; } );
			
			pairsRandom = new Randomizer(0, 15);
			
			do
			{
				pairIndex = pairsRandom.getRandom();
			}
			while(usedIndexes.Contains(pairIndex));
			
			pairs.setCurrentChildIndex(pairIndex);
			usedIndexes.Add(pairIndex);
			
			pairsChildRandom = new Randomizer(pairsChild[pairIndex].children);
			pairChildIndex = pairsChildRandom.getRandom();
			
			pairsChild[pairIndex].setCurrentChildIndex(pairChildIndex);
			prefabs[pairIndex].SetActive(true);
			prefabRender = prefabs[pairIndex].GetComponentsInChildren<SpriteRenderer>();
			
			for(int i = 0; i < wordPosition.Length; i++)
			{
				prefabRender[pairChildIndex].transform.position = wordPosition[pairChildIndex].transform.position;
				prefabRender[i].transform.DOScale(1.0f, 1f).SetEase(Ease.OutBack).SetDelay(1.0f);
				
				if(i != pairChildIndex)
				{
					prefabRender[i].transform.position = wordPosition[i].transform.position;
				}
			}
		}
	}
	
	void WaterlilyClicked(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.MouseDown)
		{
			if(canClick)
			{
				// Subtracting 1 undoes the parent entry at index 0, so the first leaf gives 0 and
				// matches the child indices.
				int targetItem = System.Array.IndexOf(getCollider, target.transform) - 1;

				if(targetItem == pairChildIndex)
				{
					canClick = false;
					Debug.Log("Good Click");
					// After a 1.5-second delay the frog leaves, snaps back to its start and
					// schedules the next round 0.2 seconds later.
					this.frog.transform.DOMove(frogGOPOsition.position, 1).SetDelay(1.5f).SetEase(Ease.Linear).OnComplete(() => { frog.transform.position = frogInitialPosition; Invoke("DoStart", 0.2f); });
					
					sManager.Play(goodFXClip);
					Instantiate(goodFx, target.transform.position, Quaternion.identity);
					
					for(int i = 0; i < prefabRender.Length; i++)
					{
						// TransformPosition runs as each word sprite's fade completes.
						prefabRender[i].DOFade(0, 1.5f).SetEase(Ease.Linear).OnComplete(TransformPosition);
					}
					
					asked++;
					leafsIndex++;
					StartCoroutine(createAimation());
				}
				else if(inactive)
				{
					// Only the first wrong click of a round takes a life and shows the bad effect;
					// later wrong clicks in that round do nothing.
					Instantiate(badFx, target.transform.position, Quaternion.identity);
					inactive = false;
					Debug.Log("Bad Click");
					
					sManager.Play(badFXClip);
					
					if(this.lifeHUD.decreaseLifes() == 0)
					{
						frog.SetActive(false);
						canInvoke = false;
						canClick = false;
						die(0);
					}
				}
				
				// Checked after every click. With toAsk at 5, the fifth correct click starts
				// OnFinish, which waits 3 seconds before die(1).
				if(asked >= toAsk)
				{
					StartCoroutine(OnFinish());
				}
			}
		}
	}
	
	void TransformPosition()
	{
		prefabs[pairIndex].SetActive(false);
		
		// An asked value from 1 to 5 moves the leaf group to pos[asked-1], so asked 3 uses pos[2];
		// other values leave it in place.
		if(asked == 1)
		{
			leafCollObject.transform.DOMove(pos[0].transform.position, 1).SetEase(Ease.Linear);
		}
		else if(asked == 2)
		{
			leafCollObject.transform.DOMove(pos[1].transform.position, 1).SetEase(Ease.Linear);
		}
		else if(asked == 3)
		{
			leafCollObject.transform.DOMove(pos[2].transform.position, 1).SetEase(Ease.Linear);
		}
		else if(asked == 4)
		{
			leafCollObject.transform.DOMove(pos[3].transform.position, 1).SetEase(Ease.Linear);
		}
		else if(asked == 5)
		{
			leafCollObject.transform.DOMove(pos[4].transform.position, 1).SetEase(Ease.Linear);
		}
		
		// leafsIndex was raised on the correct click, so leafsIndex-1 is the set just answered.
		// Its colliders are disabled, the chosen leaf flies to RedRiding and the rest fly to bot,
		// while RedRiding hops back to its start.
		PolygonCollider2D[] pc = leafsColliders[leafsIndex-1].GetComponentsInChildren<PolygonCollider2D>();

		for(int i = 0; i < pc.Length; i++)
		{
			pc[i].GetComponent<PolygonCollider2D>().enabled = false;
			
			pc[pairChildIndex].transform.DOMove(RedRiding.transform.position, 1).SetEase(Ease.Linear);
			RedRiding.transform.DOJump(initialPosition, 2f, 0, 1f).SetEase(Ease.Linear);
			if (i != pairChildIndex)
			{
				pc[i].transform.DOMove(bot.transform.position, 1).SetEase(Ease.Linear);
			}
		}
	} 
	
	IEnumerator createAimation()
	{
		// Plays the jump state on layer 0 one second after a correct click.
		yield return new WaitForSeconds(1);
		RedRidingAnim.Play("jump", 0);
	}
	
	IEnumerator OnFinish()
	{
		yield return new WaitForSeconds(3);
		
		Debug.Log("END GAME GOOD");
		
		frog.SetActive(false);
		canInvoke = false;
		canClick = false;
		
		die(1);
	}
	
	void db()
	{
		canClick = true;
	}
}
