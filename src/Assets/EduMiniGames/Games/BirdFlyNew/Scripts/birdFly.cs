/*
 * Runs a launch-and-glide game. The bird is aimed with an arrow and launched on the first click,
 * after which the follower camera is switched on. Each later click spends one lift arrow for an
 * upward boost. Horizontal speed is pinned every frame. Dropping below birdMinYpos costs a lift
 * arrow and forces a bounce, and the game is lost when no arrows remain. The active prefix of
 * liftArrows is the arrow counter that pickups, clicks and penalties all read and write.
 */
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

public class birdFly : MainGameScript {

    public AudioClip clickFX;
    public AudioClip collectFX;
    public AudioClip lifesFX;
    public AudioClip endFX;

    public ParticleSystemCleaner birdSmashEffect;

    public float birdLaunchForce = 1000f;

    public float birdFlyZRotation = -60f;

    public float jumpMaxForce = 15f;
    private bool aiming = true;
    [ReadOnly]
    public bool done = false;

    public Rigidbody2D bird;

    public Transform arrow;

    public Transform arrowHead;

    public float birdMinYpos;

    public GameObject[] liftArrows;

    private bool isBad = false;

    public FollowerCam followerCam;

    public float startX;
    public float endX;

    public Transform greenBar;

    private SoundManager sManager;
    private SoundClip clickFXClip;
    private SoundClip collectFXClip;
    private SoundClip decreaseLifesFXClip;
    private SoundClip endFXClip;

    void Start () {
        // Reset sound manager
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        // Add sounds
        clickFXClip = sManager.addSound(clickFX, "SFX");
        collectFXClip = sManager.addSound(collectFX, "SFX");
        decreaseLifesFXClip = sManager.addSound(lifesFX, "SFX");
        endFXClip = sManager.addSound(endFX, "SFX");
        // Set Volumes
        sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;
        // Setup Listener
        bird.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += liftArrowHit;
    }

    /// <summary>
    /// Only colliders whose name begins with "plus" count as pickups. Each one is destroyed and
    /// adds one lift arrow, capped by setLiftArrowCount at the array length.
    /// </summary>
    private void liftArrowHit (ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.name.StartsWith("plus"))
        {
            Debug.Log("Collect lift arrow");
            Destroy(other.gameObject);
            sManager.Play(collectFXClip);
            setLiftArrowCount(getLiftArrowCount() + 1);
        }
    }
	// Update is called once per frame
	void Update () {

        if (done)
            return;

        float global_x = -0.1214519f;

        // The progress bar's x scale is (bird x - global_x) / 470. For example, a bird at x 46.88
        // gives about 47.0 / 470, roughly 0.1.
        greenBar.transform.localScale = new Vector3((bird.transform.position.x - global_x) / 470, 1, 1);

        // The win check runs before any input handling, so reaching endX ends the game even if a
        // click lands in the same frame.
        if (bird.transform.position.x >= endX)
        {
            done = true;

			Debug.Log("END GAME GOOD!");
			die(1);
            return;
        }

        // The first click ends aiming and switches the bird to non-kinematic physics. It also
        // detaches the bird and launches it along the arrow-to-arrowHead direction. The early
        // return keeps the same click from also spending a lift arrow below.
        if (aiming && Input.GetMouseButtonDown(0))
        {
            aiming = false;
            bird.isKinematic = false;
            bird.transform.parent = null;
            followerCam.enabled = true;
            EduUtils.Visual.Geom.launchObj(bird.gameObject, arrow.position, arrowHead.position, birdLaunchForce);
            bird.transform.DORotate(new Vector3(0, 0, birdFlyZRotation), 1.5f, RotateMode.Fast).SetEase(Ease.Linear);
            StartCoroutine(setBirdY());
            return;
        }

        else if (aiming)
            return;

        bool doneFly = false;

		// A boost is only possible while at least one lift arrow is active, and it removes one.
		if (Input.GetMouseButtonDown(0) && getLiftArrowCount() > 0)
		{
            sManager.Play(clickFXClip);
            setLiftArrowCount(getLiftArrowCount() - 1);
			addJump();
		}

		// x velocity is forced to 11 every frame, overriding whatever horizontal speed the launch
		// gave, while y velocity is left as is.
		if (bird.velocity.x != 11) {
			Vector2 vel = bird.velocity;
			vel.x = 11;
			bird.velocity = vel;
		}

        // isBad latches so the penalty fires once per dip below birdMinYpos. It is cleared only
        // after the bird climbs back above it. The forced bounce uses 1.25 × jumpMaxForce, so the
        // default 15 becomes 18.75.
        if (bird.transform.position.y < birdMinYpos && !doneFly && !isBad)
        {
            addJump(jumpMaxForce * 1.25f);
            isBad = true;
            setLiftArrowCount(getLiftArrowCount() - 1);
            sManager.Play(decreaseLifesFXClip);
            Instantiate(birdSmashEffect, bird.transform.position, Quaternion.identity);
            // With no arrows left, done stops all further Update work before the bird is
            // destroyed, and the loss is reported a second later.
            if (getLiftArrowCount() <= 0)
            {
                sManager.Play(endFXClip);
                StartCoroutine(Die());
                done = true;
                Destroy(bird.gameObject);
            } 
        }
        if (bird.transform.position.y > birdMinYpos && isBad)
        {
            isBad = false;
        }
    }
   
	/// <summary>
	/// One second after launch, the floor that triggers the penalty is set to -3.5.
	/// </summary>
	IEnumerator setBirdY()
	{
		yield return new WaitForSeconds(1f);

		birdMinYpos = -3.5f;

	}

	/// <summary>
	/// Delays die(0) by a second so the end sound and smash effect can play first.
	/// </summary>
	IEnumerator Die()
	{
		yield return new WaitForSeconds(1f);
        die(0);
	}


    /// <summary>
    /// Counts active arrows from index 0 up to the first inactive one. Later active entries are
    /// ignored, so [on, on, off, on] gives 2.
    /// </summary>
    private int getLiftArrowCount()
    {
		int counter = 0;

		for (int i = 0; i < liftArrows.Length; i++) {
			if (liftArrows [i].activeSelf) {
				counter++;
			} else {
				return counter;
			}
		}
		return counter;
    }

    /// <summary>
    /// Clamps to 0..length, then activates exactly the first count entries, keeping the contiguous
    /// prefix that getLiftArrowCount relies on.
    /// </summary>
    private void setLiftArrowCount(int count)
    {
        if (count < 0)
            count = 0;
        if (count > liftArrows.Length)
            count = liftArrows.Length;
        for (int i = 0; i < liftArrows.Length; i++)
        {
            if (i < count)
                liftArrows[i].SetActive(true);
            else
                liftArrows[i].SetActive(false);
        }
    }

    /// <summary>
    /// Estimates the force behind the current y velocity as vy / fixedDeltaTime × mass and adds
    /// only the shortfall to the target. For example, with mass 1, step 0.02 and vy 0.1, yForce is
    /// 5, so a target of 15 adds 10. A bird already rising faster gets nothing. A zero argument
    /// means jumpMaxForce is used.
    /// </summary>
    private void addJump(float overwrideForce = 0f)
    {
        // calc current yforces
		float yForce = bird.velocity.y / Time.fixedDeltaTime * bird.mass;
		// ideal yForce
        float force = jumpMaxForce;
        if (overwrideForce != 0f)
            force = overwrideForce;
        if (force - yForce > 0)
            bird.AddForce (new Vector2 (0, force - yForce));
    }
}
