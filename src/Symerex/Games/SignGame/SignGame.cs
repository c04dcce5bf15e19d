/*
 * Runs a sign-choosing game in which one sign per round is good. putQ assigns the images, counts
 * the round in asked, and starts showSigns, which drops and speaks each sign before opening
 * clicks. A good click advances the progress bar and panda head; its particle effect then calls
 * goodEffectDone, which clears the signs and either starts another round or calls die(1). Each
 * distinct wrong sign costs one life per round, and zero lives calls die(0).
 */
using System.Collections;
using UnityEngine;

using DG.Tweening;

using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Interface;
using Interface = EduUtils.Interface;
using System.Collections.Generic;

public class SignGame : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX, badFX;
    public MultiDimensionalAudioclipArray[] speechFX;

    public ParticleSystemCleaner goodEffect, badffect;
    public GameObject[] relistenButtons;

    public ObjectSign[] signs;
    public bool canClick;

    public float signTimeScale = 0.5f;

    public ScalingBar bar;
    public Transform head, headTarget;

    public int toAsk = 5;
    /// <summary>
    /// Counts rounds started, since putQ increments it before the player answers.
    /// </summary>
    [ReadOnly]
    public int asked;

    Randomizer goodRandom, badRandom, goodPositionRandom;
    /// <summary>
    /// Signs already clicked wrongly this round; putQ recreates it, so each sign costs at most one
    /// life per round.
    /// </summary>
    List<ObjectSign> badClikcs;
    /// <summary>
    /// Handle to the running showSigns so that resetSigns can stop it.
    /// </summary>
    Coroutine currentRoutine;

    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;
    SoundClip[][] speechFXClip;
    AudibleSound reListenSound;
    bool canRelistenSound;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        speechFXClip = new SoundClip[speechFX.Length][];
        for (int i = 0; i < speechFX.Length; i++)
        {
            speechFXClip[i] = new SoundClip[speechFX[i].elements.Length];
            for (int j = 0; j < speechFX[i].elements.Length; j++)
                speechFXClip[i][j] = sManager.addSound(speechFX[i][j], "VOICE");
        }

        sManager.getLayerByName("BACKGROUND").Volume = Interface.Data.SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = Interface.Data.SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = Interface.Data.SaveDataManager.getInstance().voiceVolume;

        foreach (GameObject relistenButton in relistenButtons)
            relistenButton.GetOrAddComponent<MouseEventSystem>().MouseEvent += RelistenButtonClicked;

        // SignMouseEvent delivers the ObjectSign itself, so signMouseEvent needs no index lookup.
        foreach (ObjectSign sign in signs)
            sign.gameObject.AddComponent<SignMouseEvent>().MouseEvent += signMouseEvent;

        goodRandom = new Randomizer(signs[0].good.children, false);
        badRandom = new Randomizer(signs[0].bad.children, false);

        // Chooses which sign position is good each round.
        goodPositionRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(signs, false);

        putQ();
    }

    void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_CLICK && canClick && canRelistenSound)
        {
            int targetIndex = System.Array.IndexOf(relistenButtons, target);

            int targetGoodOrBadIndex, targetImageIndex;

            // Row 0 of speechFXClip holds voices for good images and row 1 for bad ones, indexed
            // by the active sequence's current child.
            if(signs[targetIndex].isGood)
            {
                targetGoodOrBadIndex = 0; //good
                targetImageIndex = signs[targetIndex].good.CurrentChildIndex;
            }
            else
            {
                targetGoodOrBadIndex = 1; //bad
                targetImageIndex = signs[targetIndex].bad.CurrentChildIndex;
            }


            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                    reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
            }
            else
                reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
        }
    }

    void signMouseEvent(ObjectSign target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_CLICK && canClick)
        {
            if (target.isGood)
            {
                Debug.Log("Good click");
                sManager.Play(goodFXClip);
                canClick = false;
                canRelistenSound = false;
                // asked already includes the current round because putQ increments it; for
                // example, the first round with toAsk 5 gives calculatePrecentage(1, 5).
                bar.precentage = ScalingBar.calculatePrecentage(asked, toAsk);
                StartCoroutine(MovePandaHead());
                Instantiate(goodEffect, target.good.transform.position, Quaternion.identity).ParticleSystemDone += goodEffectDone;
            }
            else if (!badClikcs.Contains(target))
            {
                Instantiate(badffect, target.bad.transform.position, Quaternion.identity);
                badClikcs.Add(target);
                Debug.Log("bad click!");
                sManager.Play(badFXClip);

                if (lifeHUD.decreaseLifes() == 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    IEnumerator MovePandaHead()
    {
        yield return new WaitForSeconds(0.1f);

        Vector3 headCPos = head.position;
        // Advances 0.07 units per step, each step waiting at least a frame, and can overshoot the
        // target by up to one step. Once the head has passed the target x, later calls don't move
        // it.
        while (headCPos.x < headTarget.position.x)
        {
            headCPos.x += 0.07f;
            head.position = headCPos;
            yield return new WaitForSeconds(0.001f);
        }
    }

    void goodEffectDone(ParticleSystemEvent target)
    {
        // With toAsk 5, the fifth good click finds asked equal to 5 and ends the game instead of
        // calling putQ.
        if (asked < toAsk)
        {
            resetSigns();
            putQ();
        }
        else
        {
            canClick = false;
            resetSigns(false);
            Debug.Log("end game good!");
            die(1);
        }
    }

    void resetSigns(bool hide = true)
    {
        // Stops the introduction if it is still running and kills the sign tweens, so no tween
        // keeps moving a sign after the reset.
        StopCoroutine(currentRoutine);

        foreach (ObjectSign sign in signs)
        {
            sign.transform.DOKill();

            if (hide)
                sign.transform.position = sign.hiddentPosition;
        }
    }

    void putQ()
    {
        int goodIndex = goodPositionRandom.getRandom(false);

        for (int i = 0; i < signs.Length; i++)
        {
            bool isGoodSign = i == goodIndex;

            Randomizer childRandomizer = isGoodSign ? goodRandom : badRandom;
            ObjectSequence childSequence = isGoodSign ? signs[i].good : signs[i].bad;

            signs[i].isGood = isGoodSign;

            // An exhausted randomizer is reset, so images can repeat once a set is used up.
            if (!childRandomizer.randomRule.hasNumbersLeft())
                childRandomizer.randomRule.Reset();

            childSequence.setCurrentChildIndex(childRandomizer.getRandom(false));
        }

        Debug.Log("Good sign is:" + goodIndex);
        badClikcs = new List<ObjectSign>();
        currentRoutine = StartCoroutine(showSigns());
        asked++;
    }

    IEnumerator showSigns()
    {
        // All timings scale with signTimeScale; at 0.5 the fall, squash and bounce take 0.15, 0.1
        // and 0.2 s.
        float fallSpeed = 0.3f * signTimeScale,
              shrinkSpeed = 0.2f * signTimeScale,
              growBouncekSpeed = 0.4f * signTimeScale;

        for (int i = 0; i < signs.Length; i++)
        {
            ObjectSign sign = signs[i];

            sign.transform.DOMove(sign.visiblePosition, fallSpeed).SetEase(Ease.Linear);
            yield return new WaitForSeconds(fallSpeed);

            sign.transform.DOScaleY(0.8f, shrinkSpeed);
            yield return new WaitForSeconds(shrinkSpeed);

            // The bounce runs while the voice plays; the next sign waits only for the clip's
            // Length.
            sign.transform.DOScaleY(1f, growBouncekSpeed).SetEase(Ease.OutBounce);

            int targetGoodOrBadIndex, targetImageIndex;

            if (signs[i].isGood)
            {
                targetGoodOrBadIndex = 0; //good
                targetImageIndex = signs[i].good.CurrentChildIndex;
            }
            else
            {
                targetGoodOrBadIndex = 1; //bad
                targetImageIndex = signs[i].bad.CurrentChildIndex;
            }

            reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
            yield return new WaitForSeconds(reListenSound.Length);
        }

        // Clicks and replays open only after every sign has been shown and spoken.
        canClick = true;
        canRelistenSound = true;
    }
}
