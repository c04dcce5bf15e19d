using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Sound;


public class BeeShooter : MainGameScript {

	public LifeHUD lifeHUD;

    public AudioClip clickFX;
    public AudioClip explodeFX;
    public AudioClip badFX;

    public bool canShoot = true;

    TimeCalculator tCalc = new TimeCalculator(1, .1f);

    //  this holds all the holders prefabs
    public BeeHolder[] beeHolders;
    //  this is used to show the first holder
    public BeeHolder currentHolder;
    public int currentLevelIndex = 0;
    //  this is where the ball should be shot to.
    public Transform shootTarget;
    public ObjectSequence ballPrefab;
    public Transform inCannonBalltransform;
    public Transform line;
    public ObjectSequence goatHead;

    public BeeShooterHex[] hexPrefabs;
    public ParticleSystemCleaner[] goodEffects;

    List<ObjectSequence> balls = new List<ObjectSequence>();
    Randomizer ballColorRandom;

    private bool isMoving = false;

    /// <summary>
    /// The length of this array fixes how many balls wait in the queue. createMissingBalls fills
    /// exactly one slot per entry.
    /// </summary>
    private Vector3[] ballPositions ={
            new Vector3(3.824f, -4.55f),
            new Vector3(5.132f, -4.55f),
            new Vector3(6.440f, -4.55f),
            new Vector3(7.748f, -4.55f),
            new Vector3(9.056f, -4.55f)
    };

    private ObjectSequence currentBall;

    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip explodeFXClip;
    private SoundClip badFXClip;

    void Start () {
		// Reset sound manager
		SoundManager.reset();
		sManager = SoundManager.getInstance();
        // Add sounds
        clickFXClip = sManager.addSound(clickFX, "SFX");
        explodeFXClip = sManager.addSound(explodeFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        // Set Volumes
        sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
		sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
		sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;
        // Setup the line trigger event
        line.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += LineTriggerEntered;
        // Show the initial holder
        showCurrentHolder();
        // Setup the balls
        ballColorRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(ballPrefab.children);
        // Order matters: useNextBall reads balls[0], so the queue must be filled first.
        createMissingBalls();
        useNextBall();
	}

    private void LineTriggerEntered (ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag != "gemToDestroy")
            return;
        // If the level is not complete
        if (currentHolder.transform.childCount > 0)
        {
            // A ball still flying or reaching a hex is spent, and the next one loaded
            if (!canShoot)
            {
                // Killing the tween without completing it stops its OnComplete, so doneShoot runs
                // once for this ball.
                currentBall.transform.DOKill();
                doneShoot(currentBall);
            }
            isMoving = false;
            canShoot = false;
            // Stops the descent tween before showCurrentHolder destroys the holder.
            currentHolder.transform.DOKill();
            sManager.Play(badFXClip);
            Debug.Log("end level bad!");
			// On the last life the holder is not respawned. isMoving stays false, so Update cannot
			// also count a level win.
			if (lifeHUD.decreaseLifes() == 0) {
				die (0);
				return;
			}
            // currentLevelIndex is unchanged, so the same level restarts.
            showCurrentHolder();
        }
    }

    /// <summary>
    /// Replaces any existing holder, then re-arms the win check in Update (isMoving) and shooting.
    /// </summary>
    private void showCurrentHolder ()
    {
        if (currentHolder != null)
            Destroy(currentHolder.gameObject);
        // Callers must keep currentLevelIndex below beeHolders.Length; Update checks this before
        // calling.
        currentHolder = Instantiate(beeHolders[currentLevelIndex]);
        currentHolder.gameObject.SetActive(true);
        isMoving = true;
        canShoot = true;
    }

    /**
     * Randomly instanciates balls until the amount of balls in the balls list is 5.
     * Also updates the balls' position.
     */
    private void createMissingBalls()
    {
        while (balls.Count < ballPositions.Length)
        {
            ObjectSequence newBall = Instantiate(ballPrefab);
            newBall.setCurrentChildIndex(ballColorRandom.getRandom());
            balls.Add(newBall);
        }
        // Every queued ball is re-laid each call, so removing balls[0] shifts the rest one slot
        // left.
        for (int i = 0; i < balls.Count; i++)
            balls[i].transform.position = ballPositions[i];
    }

    /// <summary>
    /// Needs a non-empty queue. createMissingBalls keeps it at ballPositions.Length between calls.
    /// </summary>
    private void useNextBall()
    {
        currentBall = balls[0];
        currentBall.transform.position = inCannonBalltransform.position;
        balls.RemoveAt(0);
        createMissingBalls();
    }

	void Update () {

        if (Input.GetMouseButtonDown(0) && canShoot)
        {
            // Check if the clicked was above the platform line
            if (Camera.main.ScreenToWorldPoint(Input.mousePosition).y >= line.transform.position.y)
            {
                sManager.Play(clickFXClip);

                // Debounce shooting
                canShoot = false;
                // Shoot ball
                ObjectSequence tempBall = currentBall;
                currentBall.transform.DOMove(shootTarget.position, tCalc.calcTime(currentBall.transform.position, shootTarget.position)).SetEase(Ease.Linear).OnComplete(
                    () => {
                        doneShoot (tempBall);
                    });
                // Setup the trigger event for the ball.
                currentBall.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += ballHit;
            }
        }
        // The holder only empties on matching hits, because a recoloured hex is re-added as a
        // child. isMoving makes this fire once per level.
        if (currentHolder.transform.childCount == 0 && isMoving)
        {
            isMoving = false;
            currentLevelIndex++;
            canShoot = false;
            if (currentLevelIndex < beeHolders.Length)
            {
                Debug.Log("end level good, showing next level");
                showCurrentHolder();
            }
            else
            {
                Debug.Log("end game good!");

				die(1);
            }
        }
	}

    /// <summary>
    /// Killing the flight tween cancels its doneShoot, so from here the ball ends only through
    /// doneHitHex.
    /// </summary>
    private void ballHit (ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag != "gemToDestroy")
            return;
        ObjectSequence ball = eventTarget.gameObject.GetComponent<ObjectSequence>();
        BeeShooterHex hex = other.gameObject.GetComponent<BeeShooterHex>();
        // Stop the ball mid flight
        ball.transform.DOKill();
        // Parenting to the hit object makes the ball follow the descending holder while it
        // settles.
        ball.transform.parent = other.transform;
        StartCoroutine(GoatEmote(1));
        // Fly it towards the hex
        ball.transform.DOMove(other.transform.position, tCalc.calcTime(ball.transform.position, other.transform.position)).SetEase(Ease.Linear).OnComplete(
            () => {
                doneHitHex (ball, hex);
            });
    }

    private IEnumerator GoatEmote(int sequenceIndex)
    {
        // Change to lick
        goatHead.setCurrentChildIndex(sequenceIndex);
        // Wait 1 second
        yield return new WaitForSeconds(1f);
        // Change to normal
        goatHead.setCurrentChildIndex(0);
    }

    /// <summary>
    /// A null hex counts as a miss. A colour mismatch swaps the hex for one of the ball's colour. A
    /// match, or ball index 4, destroys it.
    /// </summary>
    private void doneHitHex (ObjectSequence ball, BeeShooterHex hex)
    {
        // If the ball is hitting an empty space
        if (hex == null)
        {
            doneShoot (ball);
            return;
        }

        // If the ball does not match the hex's color
        if (ball.CurrentChildIndex != hex.beeColor && ball.CurrentChildIndex != 4)
        {
            // Stop collisions
            hex.gameObject.GetComponent<Collider2D>().enabled = false;
            // Create new hex
            BeeShooterHex newHex = Instantiate<BeeShooterHex>(hexPrefabs[ball.CurrentChildIndex]);
            // Add tag for trigger detection
            newHex.tag = "gemToDestroy";
            // Turn it invisible externally but enabled internally
            setRendererAlpha(newHex.gameObject, 0f);
            // Place it where it should fit (Inside where old hex hit)
            newHex.transform.parent = hex.transform.parent;
            newHex.transform.position = hex.transform.position;

            // Fade old one out, then destroy it
            DOTween.To(() => getRenderAlpha(hex.gameObject), (x) => setRendererAlpha(hex.gameObject, x), 0f, 0.3f).OnComplete(
                () => {
                    Destroy(hex.gameObject);
                }
            );
            // Fade new one in
            DOTween.To(() => getRenderAlpha(newHex.gameObject), (x) => setRendererAlpha(newHex.gameObject, x), 1f, 0.3f);
        }
        else
        {
            // goodEffects is indexed by the hex colour.
            Instantiate(goodEffects[hex.beeColor], hex.transform.position, Quaternion.identity);
            sManager.Play(explodeFXClip);
            Destroy(hex.gameObject);
        }
        // Both branches count as hits, so there is no sad emote.
        doneShoot (ball, false);
    }

    private float getRenderAlpha (GameObject target)
    {
        // Returns the highest alpha among child sprites, or 0 with none. It is the start value of
        // the fades.
        float max = 0f;
        SpriteRenderer[] renders = target.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in renders)
            max = (r.color.a > max) ? r.color.a : max;
        return max;
    }

    private void setRendererAlpha(GameObject target, float alpha)
    {
        SpriteRenderer[] renders = target.GetComponentsInChildren<SpriteRenderer>();
        foreach(SpriteRenderer r in renders)
        {
            Color temp = r.color;
            temp.a = alpha;
            r.color = temp;
        }
    }

    /**
     * This function is called when a ball finishes shooting. It deletes the current ball, and calls for a replacement
     * As well as enables shooting again.
     * 
     * argument is solely used in case of a miss shot, to make the Goat do a sad emote
     */
    private void doneShoot(ObjectSequence ball, bool ballMissed = true)
    {
        // Omitting the argument counts the shot as a miss.
        if (ballMissed)
            StartCoroutine(GoatEmote(2));
        Destroy(ball.gameObject);
        useNextBall();
        canShoot = true;
    }
}
