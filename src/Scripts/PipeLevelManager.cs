/*
 * Runs a pipe-connecting game as a series of rounds. Start applies the saved volumes, builds the
 * randomizers and gives every word sequence a random child before calling showLevel. showLevel
 * picks an end object, shows that object's word on the movable start object and replaces any
 * previous pipe game with a fresh copy of the current level prefab, wired to the chosen points and
 * animators. The instance reports back through DoSound and EndLevel, and each EndLevel starts
 * another round until the end-object randomizer has no numbers left.
 */
using UnityEngine;

using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;

using EduUtils.Interface.Data;

public class PipeLevelManager : EduUtils.Interface.MainGameScript {

    public AudioClip goodFX;
    public AudioClip clickFX;

    public PipeGameLevel[] levels;

    public GameObject[] endObjects;
    public ObjectSequence[] words;

    public PipeElement[] endPointPipeElements;
    public Animator[] endPointFlowerAnimators;

    public Animator startWaterAnimator;
    public Animator[] endWaterAnimators;

    public ObjectSequence startObjectSequence;
    public Transform startObjectTransform;
    public PipeElement startObjectPipeElement;
    public Transform[] startObjectPositions;

    /// <summary>
    /// Index into levels of the prefab that is instantiated for every round.
    /// </summary>
    public int currentLevel = 0;

    Randomizer rndEndObject;
    Randomizer rndWord;
    Randomizer rndStartObjectPosition;

    int currentEndObjectIndex;
    PipeGameLevel currentPipeGame;

    SoundManager sManager;
    SoundClip goodFXClip;
    SoundClip clickFXClip;

    // Use this for initialization
    void Start() {

        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        clickFXClip = sManager.addSound(clickFX, "SFX");

        sManager.getLayerByName("BACKGROUND").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().backgroundVolume;
        sManager.getLayerByName("SFX").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().sfxVolume;
        sManager.getLayerByName("VOICE").Volume = EduUtils.Interface.Data.SaveDataManager.getInstance().voiceVolume;

        // End objects are drawn through this randomizer's rule, whose hasNumbersLeft decides in
        // levelEndGood whether another round follows.
        rndEndObject = new Randomizer(endObjects, false);
        rndWord = new Randomizer(words[0].children, true);
        rndStartObjectPosition = new Randomizer(startObjectPositions, true);

        // Each word sequence gets its own draw from rndWord, so the word shown can differ per end
        // object.
        foreach (ObjectSequence obj in words) {
            obj.setCurrentChildIndex(rndWord.getRandom(false));
        }

        showLevel();
    }

    void showLevel() {
        currentEndObjectIndex = rndEndObject.getRandom(false);
        // Copies the chosen end object's child index onto the start object, so both show the same
        // word.
        startObjectSequence.setCurrentChildIndex(words[currentEndObjectIndex].CurrentChildIndex);

        int startObjectPosition = rndStartObjectPosition.getRandom(false);
        startObjectTransform.position = startObjectPositions[startObjectPosition].position;

        // Destroying the previous instance keeps only one pipe game in the scene at a time.
        if (currentPipeGame != null) {
            Destroy(currentPipeGame.gameObject);
            currentPipeGame = null;
        }

        currentPipeGame = Instantiate(levels[currentLevel], Vector3.zero, Quaternion.identity);
        currentPipeGame.gameObject.SetActive(true);
        currentPipeGame.DoSound += DoSound;
        currentPipeGame.EndLevel += levelEndGood;

        // The chosen end point is passed as startPoint and the start object as endPoint;
        // firstPipeIndex and lastPipeIndex carry the matching end-object and start-position
        // indexes.
        currentPipeGame.startPoint = endPointPipeElements[currentEndObjectIndex];
        currentPipeGame.endPoint = startObjectPipeElement;

        currentPipeGame.firstPipeIndex = currentEndObjectIndex;
        currentPipeGame.lastPipeIndex = startObjectPosition;

        currentPipeGame.flowerAnimator = endPointFlowerAnimators[currentEndObjectIndex];
        currentPipeGame.startWaterFlowAnimator = startWaterAnimator;
        currentPipeGame.endWaterFlowAnimator = endWaterAnimators[currentEndObjectIndex];
    }

    void levelEndGood() {
        Debug.Log("Level good");

        if (rndEndObject.randomRule.hasNumbersLeft()) {
            showLevel();
        } else {
            Debug.Log("END GAME GOOD!");
            die(1);
        }
    }

    void EndGameBad() {
        Debug.Log("END GAME BAD!");
        die(0);
    }

    /// <summary>
    /// Type 1 plays goodFX; every other value plays clickFX.
    /// </summary>
    void DoSound(int soundType) {
        if (soundType == 1) {
            sManager.Play(goodFXClip);
        }else{
		    sManager.Play(clickFXClip);
	    }
    }
}
