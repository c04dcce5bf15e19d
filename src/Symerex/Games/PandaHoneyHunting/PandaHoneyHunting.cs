/*
 * Runs a round-based choice game in which one beehive per round shows an image from the good set
 * and the rest show bad images. putQ sets up a round, and MoveBeehivesDown lowers and speaks each
 * hive before clicks open. A good click returns the other hives and waits for the particle effect;
 * GoodEffectDone then counts the round and either calls die(1) or starts the next one. A wrong
 * click costs a life, calling die(0) at zero; otherwise the panda runs off-screen, all hives
 * return and a new round begins.
 */
using System;
using System.Collections;
using UnityEngine;
using DG;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;
using Interface = EduUtils.Interface;

public class PandaHoneyHunting : MainGameScript
{
    public LifeHUD lifeHUD;
    public AudioClip goodFX, badFX;
    /// <summary>
    /// Two rows of voice clips indexed [row][image]; row 0 serves a symbol showing its good child
    /// and row 1 its bad child, matching the child index of symbols.
    /// </summary>
    public MultiDimensionalAudioclipArray[] speechFX;
    public ParticleSystemCleaner goodEffectPrefab, badEffectPrefab;
    public GameObject[] relistenButtons;

    public GameObject[] beehives;
    public ObjectSequence[] symbols;
    public MultiDimensionalSpriteArray[] symbolSequences;
    public ObjectSequence panda;

    public bool canClick;

    public float beehiveMoveDownTime = 1f, beehiveMoveDownYPos = 1.38f;
    public float pandaRightOutOfScreenX = 5f, pandaLeftOutOfScreenX = -5f, pandaRunTime = 1f;

    public int toAsk = 5;
    /// <summary>
    /// Rounds answered correctly; GoodEffectDone compares it with toAsk.
    /// </summary>
    int asked;

    /// <summary>
    /// Starting positions captured in Start; tweening a hive back to its stored Y takes it out of
    /// play.
    /// </summary>
    Vector3[] beehiveInitialPositions;
    Vector3 pandaOriginalPosition;
    int goodBeehiveIndex;

    Randomizer rndBeehive;
    Randomizer rndGoodSymbol, rndBadSymbol;

    SoundManager sManager;
    SoundClip goodFXClip, badFXClip;
    SoundClip[][] speechFXClip;
    AudibleSound reListenSound;
    /// <summary>
    /// Set only once every hive has been lowered and spoken, and cleared on a correct click, so
    /// replay buttons work only between those two points.
    /// </summary>
    bool canRelistenSound;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Mirrors speechFX as SoundClips on the VOICE layer so lookups use the same [row][image]
        // indices.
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

        beehiveInitialPositions = new Vector3[beehives.Length];

        for (int i = 0; i < beehives.Length; i++)
        {
            beehives[i].GetOrAddComponent<MouseEventSystem>().MouseEvent += BeehiveClicked;
            beehiveInitialPositions[i] = beehives[i].transform.position;
        }

        pandaOriginalPosition = panda.transform.position;

        // The symbol randomizers draw from the first hive's sequences, and the indices they return
        // are applied to every hive's sequences.
        rndBeehive = new Randomizer(beehives, true);
        rndGoodSymbol = new Randomizer(symbolSequences[0][0].children, true);
        rndBadSymbol = new Randomizer(symbolSequences[0][1].children, true);

        putQ();
    }

    void RelistenButtonClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_CLICK && canClick && canRelistenSound)
        {
            // A replay button is matched to the hive at the same array position.
            int targetIndex = Array.IndexOf(relistenButtons, target);
            int targetGoodOrBadIndex = symbols[targetIndex].CurrentChildIndex;
            int targetImageIndex = symbolSequences[targetIndex][targetGoodOrBadIndex].CurrentChildIndex;

            // Starts a clip only when none is still playing, so repeated presses don't stack
            // voices.
            if (reListenSound != null)
            {
                if (!reListenSound.isPlaying)
                    reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
            }
            else
                reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
        }
    }

    void BeehiveClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_CLICK && canClick)
        {
            // Cleared first so further clicks are ignored during feedback; it is set again only
            // when MoveBeehivesDown finishes the next round.
            canClick = false;
            int targetIndex = Array.IndexOf(beehives, target);

            if (targetIndex == goodBeehiveIndex)
            {
                Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                canRelistenSound = false;

                for (int i = 0; i < beehives.Length; i++)
                {
                    if (i == goodBeehiveIndex)
                        continue;

                    beehives[i].transform.DOMoveY(beehiveInitialPositions[i].y, beehiveMoveDownTime).SetEase(Ease.Linear);
                }

                // The effect's completion callback, not the sound, drives GoodEffectDone and the
                // next round.
                Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);

                // A result of zero ends the game before any bad effect or panda run starts.
                if (lifeHUD.decreaseLifes() == 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                    return;
                }

                Instantiate(badEffectPrefab, target.transform.position, Quaternion.identity);

                panda.setCurrentChildIndex(1);
                StartCoroutine(PandaRun(targetIndex, 0.5f));
            }
        }
    }

    IEnumerator PandaRun(int targetIndex, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        // Hive 0 always sends the panda right and hive 2 sends it left; any other index picks a
        // side by coin flip, so with three hives only the middle one is random.
        if (targetIndex == 0)
            PandaRunRight();
        else if (targetIndex == 2)
            PandaRunLeft();
        else
        {
            if (UnityEngine.Random.value > 0.5f)
                PandaRunRight();
            else
                PandaRunLeft();
        }
    }

    void PandaRunRight()
    {
        panda.setCurrentChildIndex(2);
        panda.transform.DOMoveX(pandaRightOutOfScreenX, pandaRunTime).SetEase(Ease.InQuad).OnComplete(PandaRunEnded);
    }

    void PandaRunLeft()
    {
        panda.setCurrentChildIndex(2);
        // Flips the run sprite for leftward movement; PandaRunEnded clears the flip before
        // switching back to child 0.
        panda.CurrentChild.GetComponent<SpriteRenderer>().flipX = true;
        panda.transform.DOMoveX(pandaLeftOutOfScreenX, pandaRunTime).SetEase(Ease.InQuad).OnComplete(PandaRunEnded);
    }

    void PandaRunEnded()
    {
        panda.CurrentChild.GetComponent<SpriteRenderer>().flipX = false;
        panda.setCurrentChildIndex(0);
        // Parks the panda 5 units below its original height; putQ then sees the changed Y and
        // tweens it back up.
        panda.transform.position = new Vector3(pandaOriginalPosition.x, pandaOriginalPosition.y - 5f, 0);

        for (int i = 0; i < beehives.Length; i++)
            beehives[i].transform.DOMoveY(beehiveInitialPositions[i].y, beehiveMoveDownTime).SetEase(Ease.Linear);

        // Waits for the hives' return tween before the next round begins.
        Invoke("putQ", beehiveMoveDownTime);
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        asked++;

        if (asked >= toAsk)
        {
            Debug.Log("END GAME GOOD");
            die(1);
            return;
        }

        // Only the good hive is still lowered here, so only it returns before putQ.
        beehives[goodBeehiveIndex].transform.DOMoveY(beehiveInitialPositions[goodBeehiveIndex].y, beehiveMoveDownTime).SetEase(Ease.Linear).OnComplete(putQ);
    }

    void putQ()
    {
        goodBeehiveIndex = rndBeehive.getRandom(false);
        Debug.Log("good index: " + goodBeehiveIndex);

        symbols[goodBeehiveIndex].setCurrentChildIndex(0);
        symbolSequences[goodBeehiveIndex][0].setCurrentChildIndex(rndGoodSymbol.getRandom(false));

        for (int i = 0; i < beehives.Length; i++)
        {
            if (i == goodBeehiveIndex)
                continue;

            symbols[i].setCurrentChildIndex(1);
            symbolSequences[i][1].setCurrentChildIndex(rndBadSymbol.getRandom(false));
        }

        // Exact float comparison, which differs only after a panda run has moved the panda.
        if(panda.transform.position.y != pandaOriginalPosition.y)
            panda.transform.DOMoveY(pandaOriginalPosition.y, beehiveMoveDownTime).SetEase(Ease.OutQuad);

        StartCoroutine(MoveBeehivesDown());
    }

    IEnumerator MoveBeehivesDown()
    {
        // Works one hive at a time: it lowers, its voice plays, and the next hive starts only
        // after that clip's Length. For example, three hives with a 1 s move and 2 s clips take 9
        // s before clicks open.
        for (int i = 0; i < beehives.Length; i++)
        {
            beehives[i].transform.DOMoveY(beehiveMoveDownYPos, beehiveMoveDownTime).SetEase(Ease.Linear);
            yield return new WaitForSeconds(beehiveMoveDownTime);

            int targetGoodOrBadIndex = symbols[i].CurrentChildIndex;
            int targetImageIndex = symbolSequences[i][targetGoodOrBadIndex].CurrentChildIndex;

            // Kept in reListenSound so the replay handler waits for this clip to finish.
            reListenSound = sManager.Play(speechFXClip[targetGoodOrBadIndex][targetImageIndex]);
            yield return new WaitForSeconds(reListenSound.Length);
        }

        canRelistenSound = true;
        canClick = true;
    }
}
