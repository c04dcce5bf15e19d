/*
 * Runs a letter-matching game on a row of boxes. putQ places pairs, each a big letter in one slot
 * and a small letter with the same sprite index in another. The player joins a pair by clicking
 * its two boxes while a line follows the mouse from the first box. Every second click uses up one
 * colored roll. A match fades both letters and unhooks their boxes. The game ends with die(1) once
 * all pairs are found, or die(0) when the rolls run out. Update only moves the line's end while
 * isRollShowing is set.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Events;
using EduUtils.Data;
using EduUtils.Common;
using System.Collections.Generic;
using DG.Tweening;

public class LettersConfig : MainGameScript
{
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;

    public GameObject[] letterBoxes;
    public GameObject[] letterBoxHighlights;
    public ObjectSequence[] letters;
    public ObjectSequence[] bigLetters;
    public ObjectSequence[] smallLetters;

    public Material lineRendererMaterial;
    public GameObject[] rolls;
    public Color[] rollColors;

    public bool canClick;

    /// <summary>
    /// putQ draws the big-letter sprite index from this and resets it whenever it runs out.
    /// </summary>
    Randomizer rndBigLetter = new Randomizer(0, 7, false);

    bool isRollShowing;
    /// <summary>
    /// The value -1 means no box is selected yet.
    /// </summary>
    int selectedLetterIndex = -1;
    int selectedLetterSequenceIndex;
    /// <summary>
    /// Indexes both rolls and rollColors, and advances on every second click, so it counts attempts
    /// spent. The game can last at most rolls.Length attempts.
    /// </summary>
    int colorIndex;
    LineRenderer lineRenderer;
    Vector3 mousePosition;
    int score;
    /// <summary>
    /// Counts the layouts rejected by IsAnyLetterInBadPosition; it is used only in a log message.
    /// </summary>
    int resetEverythingCount;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip clickFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");
        sManager.getLayerByName("BACKGROUND").Volume = SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = SaveDataManager.getInstance().voiceVolume;

        foreach (GameObject go in letterBoxes)
        {
            // letterBoxes, letters, bigLetters and smallLetters are read as parallel arrays, all
            // indexed by the same slot number.
            go.GetOrAddComponent<MouseEventSystem>().MouseEvent += LetterBoxClicked;
        }

        putQ();
    }

    void LetterBoxClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (!canClick)
                return;

            // Every accepted click clears all highlights, so a highlight shows only while a first
            // box is selected.
            foreach (GameObject go in letterBoxHighlights)
            {
                if (go.activeSelf)
                {
                    go.SetActive(false);
                }
            }

            sManager.Play(clickFXClip);
            int index = System.Array.IndexOf(letterBoxes, target);
            //Click on same
            if (index == selectedLetterIndex)
            {
                selectedLetterIndex = -1;
                selectedLetterSequenceIndex = -1;
                isRollShowing = false;
                rolls[colorIndex].SetActive(true);
                if(lineRenderer != null)
                {
                    Destroy(lineRenderer);
                }
                return;
            }

            // This reads the sprite index shown in the clicked box. putQ gives both halves of a
            // pair the same index, so comparing it between the two clicks decides whether they
            // match.
            int currentLetterSequenceIndex = letters[index].CurrentChild.GetComponent<ObjectSequence>().CurrentChildIndex;
            //First click
            if (!isRollShowing)
            {
                letterBoxHighlights[index].SetActive(true);
                // A new LineRenderer is added on each first click. It is destroyed on a cancel or
                // a miss, but kept on a match so the finished line stays drawn.
                lineRenderer = target.AddComponent<LineRenderer>();
                lineRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                lineRenderer.receiveShadows = false;
                lineRenderer.SetPosition(0, target.transform.position);
                lineRenderer.SetPosition(1, target.transform.position);
                lineRenderer.startWidth = 0.2f;
                lineRenderer.endWidth = 0.2f;
                lineRenderer.material = lineRendererMaterial;
                lineRenderer.startColor = rollColors[colorIndex];
                lineRenderer.endColor = rollColors[colorIndex];
                // The current roll is hidden while its line is being dragged.
                rolls[colorIndex].SetActive(false);
                lineRenderer.sortingLayerName = "Foreground2";
                isRollShowing = true;
                selectedLetterIndex = index;
                selectedLetterSequenceIndex = currentLetterSequenceIndex;
            }
            //Second click
            else
            {
                // colorIndex is advanced before the result is known, so a correct second click
                // also uses up a roll.
                colorIndex++;
                isRollShowing = false;
                if (selectedLetterSequenceIndex == currentLetterSequenceIndex)
                {
                    Debug.Log("GOOD CLICK");
                    sManager.Play(goodFXClip);
                    Instantiate(goodEffectPrefab, target.transform.position, Quaternion.identity);
                    score++;
                    // Unsubscribing both boxes stops matched letters from being selected again.
                    letterBoxes[index].GetComponent<MouseEventSystem>().MouseEvent -= LetterBoxClicked;
                    SpriteRenderer spr = letters[index].CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>();
                    spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0.5f);
                    lineRenderer.SetPosition(1, target.transform.position);
                    letterBoxes[selectedLetterIndex].GetComponent<MouseEventSystem>().MouseEvent -= LetterBoxClicked;
                    SpriteRenderer spr2 = letters[selectedLetterIndex].CurrentChild.GetComponent<ObjectSequence>().CurrentChild.GetComponent<SpriteRenderer>();
                    spr2.color = new Color(spr2.color.r, spr2.color.g, spr2.color.b, 0.5f);
                    // The number of pairs equals bigLetters[0].children.Length, the same count
                    // putQ loops over. The win is checked before the roll limit, so finding the
                    // last pair with the last roll still wins. For example, with 8 pairs and 10
                    // rolls, two misses are allowed.
                    if (score >= bigLetters[0].children.Length)
                    {
                        canClick = false;
                        isRollShowing = false;
                        Debug.Log("END GAME GOOD");
                        die(1);
                        return;
                    }
                    if (colorIndex >= rolls.Length)
                    {
                        canClick = false;
                        isRollShowing = false;
                        Debug.Log("END GAME BAD");
                        die(0);
                        return;
                    }
                    selectedLetterIndex = -1;
                    // Dropping the reference leaves the matched line on its box; the next first
                    // click adds a fresh one.
                    lineRenderer = null;
                }
                else
                {
                    Debug.Log("BAD CLICK");
                    sManager.Play(badFXClip);
                    Instantiate(badEffectPrefab, target.transform.position, Quaternion.identity);
                    selectedLetterIndex = -1;
                    if(lineRenderer != null)
                    {
                        // The destroyed component keeps its reference here, and it is overwritten
                        // on the next first click.
                        Destroy(lineRenderer);
                    }
                    if (colorIndex >= rolls.Length)
                    {
                        canClick = false;
                        isRollShowing = false;
                        if(lineRenderer != null)
                        {
                            Destroy(lineRenderer);
                        }
                        Debug.Log("END GAME BAD");
                        die(0);
                        return;
                    }
                    // After a miss, the next roll in line is shown for the next attempt.
                    rolls[colorIndex].SetActive(true); 
                }
            }
        }
    }

    /// <summary>
    /// Places bigLetters[0].children.Length pairs in distinct random slots. If
    /// IsAnyLetterInBadPosition finds a pair too close, the whole layout is drawn again.
    /// usedIndexes is rebuilt for each attempt, but the big-letter randomizer keeps its state
    /// across attempts.
    /// </summary>
    void putQ()
    {
        do
        {
            int rndIndex;
            int smallLetterRandomIndex;
            int bigLetterRandomIndex;
            int i;

            List<int> usedIndexes = new List<int>();
            for (i = 0; i < bigLetters[0].children.Length; i++)
            {
                do
                {
                    // This loop repeats until it hits a free slot, so letters.Length must be at
                    // least twice the number of pairs.
                    rndIndex = Random.Range(0, letters.Length);
                }
                while (usedIndexes.Contains(rndIndex));

                if (!rndBigLetter.randomRule.hasNumbersLeft())
                {
                    rndBigLetter.randomRule.Reset();
                }
                bigLetterRandomIndex = rndBigLetter.getRandom(false);

                // Child 0 of a letters entry marks a big letter; child 1 at 513 marks a small one.
                letters[rndIndex].setCurrentChildIndex(0);
                bigLetters[rndIndex].setCurrentChildIndex(bigLetterRandomIndex);
                usedIndexes.Add(rndIndex);

                do
                {
                    smallLetterRandomIndex = Random.Range(0, letters.Length);
                }
                while (usedIndexes.Contains(smallLetterRandomIndex));

                int c = 0;
                // The small half is pushed forward one slot at a time, wrapping from 15 to 0,
                // until it is at least 6 slots from the big half and the slot is free. With the
                // big half at 3 and a first draw of 5, it steps 6, 7, 8, then stops at 9, because
                // 9 < 3 + 6 is false.
                while (smallLetterRandomIndex > rndIndex - 6 && smallLetterRandomIndex < rndIndex + 6 || usedIndexes.Contains(smallLetterRandomIndex))
                {
                    c++;
                    // After 1000 steps the distance rule is given up.
                    if (c >= 1000)
                        break;

                    smallLetterRandomIndex++;
                    if (smallLetterRandomIndex > 15)
                    {
                        smallLetterRandomIndex = 0;
                    }
                }

                if (c >= 1000)
                {
                    // The fallback only looks for the next unused slot, wrapping at 15, with no
                    // distance rule.
                    do
                    {
                        smallLetterRandomIndex++;
                        if (smallLetterRandomIndex > 15)
                        {
                            smallLetterRandomIndex = 0;
                        }
                    }
                    while (usedIndexes.Contains(smallLetterRandomIndex));
                }

                letters[smallLetterRandomIndex].setCurrentChildIndex(1);
                // The small half gets the same sprite index as its big half, which is what the
                // match test at 392 compares.
                smallLetters[smallLetterRandomIndex].setCurrentChildIndex(bigLetterRandomIndex);
                usedIndexes.Add(smallLetterRandomIndex);
            }
        }
        while(IsAnyLetterInBadPosition());

        if(resetEverythingCount > 0)
        {
           Debug.Log("Reset everything count: " + resetEverythingCount);
        }
        // Clicks are enabled only after a layout passes the position check.
        canClick = true;
    }

    /// <summary>
    /// For each slot, this looks at the next three slots, wrapping at letters.Length, for the other
    /// half of the same sprite. It checks small halves after a big one and big halves after a small
    /// one, and stops at the first hit. With 16 slots and a big letter at 14, it checks slots 15, 0
    /// and 1.
    /// </summary>
    bool IsAnyLetterInBadPosition()
    {
        for (int i = 0; i < letters.Length; i++)
        {
            if(letters[i].CurrentChildIndex == 0)
            {
                int j = 0;
                int c = i + 1;
                while (j < 3)
                {
                    if (c >= letters.Length)
                        c = 0;

                    if (smallLetters[c].CurrentChildIndex == bigLetters[i].CurrentChildIndex)
                    {
                        resetEverythingCount++;
                        return true;
                    }

                    j++;
                    c++;
                }
            }
            else
            {
                int j = 0;
                int c = i + 1;
                while (j < 3)
                {
                    if (c >= letters.Length)
                        c = 0;

                    if (bigLetters[c].CurrentChildIndex == smallLetters[i].CurrentChildIndex)
                    {
                        resetEverythingCount++;
                        return true;
                    }

                    j++;
                    c++;
                }
            }
        }
        return false;
    }

    void Update()
    {
        if (isRollShowing)
        {
            if (lineRenderer == null)
                return;
            // The mouse's screen position is converted with the EDUCam camera, and z is zeroed so
            // the line's end stays on the 2D plane.
            mousePosition = EDUCam.Instance.attachedCamera.ScreenToWorldPoint(Input.mousePosition);
            mousePosition.z = 0;
            lineRenderer.SetPosition(1, mousePosition);
        }
    }
}
