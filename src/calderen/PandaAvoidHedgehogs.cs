/*
 * Runs a path game. The player clicks arrows in order, and the panda is tweened from one to the
 * next. A trigger whose name contains "hedgehog" costs a life and sends the panda back to its last
 * checkpoint. Reaching an arrow named as a checkpoint disables the arrow colliders and shows a
 * random question panel in one of two schemes. The correct picture closes the panel, while each
 * new wrong picture costs a life. canClick gates all input while tweens and effects run. The game
 * ends with die(0) at zero lives, or die(1) after the last arrow's effect.
 */
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Interface.Data;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using System.Collections.Generic;
using EduUtils.Visual;
using DG.Tweening;

public class PandaAvoidHedgehogs : MainGameScript
{
    public LifeHUD lifeHUD;

    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip clickFX;

    public ParticleSystemCleaner goodEffectPrefab;
    public ParticleSystemCleaner badEffectPrefab;
    public ParticleSystemCleaner explodeEffectPrefab;

    public GameObject panda;
    public Animator pandaAnimator;
    public Transform pandaTransform;
    public CircleCollider2D pandaCollider;
    public GameObject[] arrows;
    public BoxCollider2D[] arrowColliders;

    public ObjectSequence questionPanel;
    public MultiDimensionalGameObjectArray[] questionPanelSchemes;
    public MultiDimensionalGameObjectArray[] questionPictures;

    public float pandaMoveSpeed = 0.5f;

    public bool canClick;
    public bool isQuestionPanelUp;

    /// <summary>
    /// This is the arrow that must be clicked next; the order of arrows defines the path.
    /// </summary>
    int arrowToClickIndex;
    /// <summary>
    /// Together with pandaLastCheckPointIndex, this is restored when the panda respawns.
    /// </summary>
    Vector3 pandaLastCheckPointPosition;
    int pandaLastCheckPointIndex;
    Randomizer rndQuestion;
    int questionPanelIndex;
    int questionSchemeIndex;
    /// <summary>
    /// Wrong pictures already punished. The list is cleared in putQ and on respawn, but not when a
    /// new panel opens.
    /// </summary>
    List<GameObject> alreadyClicked;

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

        foreach (GameObject go in arrows)
        {
            go.GetOrAddComponent<MouseEventSystem>().MouseEvent += ArrowClicked;
        }

        for(int i=0; i < questionPictures.Length; i++)
        {
            for(int j=0; j < questionPictures[i].elements.Length; j++)
            {
                // Every picture of every panel is subscribed once. The handler itself resolves
                // which panel is active through questionPanelIndex.
                questionPictures[i][j].GetOrAddComponent<MouseEventSystem>().MouseEvent += QuestionPictureClicked;
            }
        }

        panda.GetOrAddComponent<ColliderEventSystem>().TriggerEntered += PandaTriggerEntered;
        pandaLastCheckPointPosition = pandaTransform.position;
        // Before any checkpoint, the respawn point is the start position with arrow index 0.
        pandaLastCheckPointIndex = arrowToClickIndex;

        rndQuestion = new Randomizer(questionPanel.children, true);
        putQ();
    }

    void QuestionPictureClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (!canClick || !isQuestionPanelUp || alreadyClicked.Contains(target))
                return;


            // The picture is correct when its position in the current panel's array equals the
            // scheme, 0 or 1. A picture outside that array gives -1 and counts as wrong.
            int index = System.Array.IndexOf(questionPictures[questionPanelIndex].elements, target);
            if (index == questionSchemeIndex)
            {
                canClick = false;
                Debug.Log("GOOD CLICK");
                sManager.Play(goodFXClip);
                // canClick stays false until the effect finishes and GoodEffectDone reopens the
                // path.
                Instantiate(goodEffectPrefab, target.transform.GetChild(0).position, Quaternion.identity).ParticleSystemDone += GoodEffectDone;
            }
            else
            {
                Debug.Log("BAD CLICK");
                sManager.Play(badFXClip);
                Instantiate(badEffectPrefab, target.transform.GetChild(0).position, Quaternion.identity);
                // Remembering the picture means clicking it again costs no further life.
                alreadyClicked.Add(target);
                if (lifeHUD.decreaseLifes() == 0)
                {
                    canClick = false;
                    Debug.Log("END GAME BAD");
                    die(0);
                }
            }
        }
    }

    void GoodEffectDone(ParticleSystemEvent target)
    {
        // Hiding the scheme leaves the panel clean for the next checkpoint, which may pick the
        // other scheme.
        questionPanelSchemes[questionPanelIndex][questionSchemeIndex].SetActive(false);
        questionPanel.gameObject.SetActive(false);

        foreach(BoxCollider2D bc2d in arrowColliders)
        {
            // This undoes the collider disabling done at the checkpoint in PandaMoveDone.
            bc2d.enabled = true;
        }

        isQuestionPanelUp = false;
        canClick = true;
    }

    void PandaTriggerEntered(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (!other.name.Contains("hedgehog"))
            return;
        canClick = false;
        // Killing the walk tween means PandaMoveDone never runs for the interrupted leg, so
        // arrowToClickIndex does not advance.
        pandaTransform.DOKill();
        pandaAnimator.Play("pandaidle", 0);
        panda.SetActive(false);
        sManager.Play(badFXClip);
        if (lifeHUD.decreaseLifes() == 0)
        {
            canClick = false;
            Debug.Log("END GAME BAD");
            die(0);
        }
        else {
            // The respawn in ExplodeEffectDone waits for the explosion effect; on the last life no
            // effect is spawned.
            Instantiate(explodeEffectPrefab, pandaTransform.position, Quaternion.identity).ParticleSystemDone += ExplodeEffectDone;
        }
    }

    void ExplodeEffectDone(ParticleSystemEvent target) {
        pandaTransform.position = pandaLastCheckPointPosition;
        // Arrows passed since the checkpoint must be clicked again.
        arrowToClickIndex = pandaLastCheckPointIndex;
        alreadyClicked = new List<GameObject>();
        panda.SetActive(true);
        canClick = true;
    }

    void ArrowClicked(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (!canClick || isQuestionPanelUp)
                return;

            int index = System.Array.IndexOf(arrows, target);
            // Only a click on exactly arrowToClickIndex moves the panda. Earlier and later arrows
            // are ignored without any feedback.
            if (index < arrowToClickIndex)
                return;

            if (index == arrowToClickIndex)
            {
                canClick = false;
                sManager.Play(clickFXClip);

                // Facing is chosen with a 0.1 tolerance. If the arrow is roughly straight above or
                // below, the panda gets 180 when it is below the target and 0 otherwise. It gets
                // 90 when it is left of the target and -90 when right. A panda at (0,0) and an
                // arrow at (2,0.05) gives 90.
                if (pandaTransform.position.x >= target.transform.position.x - 0.1f &&
                    pandaTransform.position.x <= target.transform.position.x + 0.1f)
                {
                    if (pandaTransform.position.y < target.transform.position.y - 0.1f)
                    {
                        pandaTransform.localEulerAngles = new Vector3(0, 0, 180);
                    }
                    else
                    {
                        pandaTransform.localEulerAngles = Vector3.zero;
                    }
                }
                else if (pandaTransform.position.x < target.transform.position.x - 0.1f)
                {
                    pandaTransform.localEulerAngles = new Vector3(0, 0, 90);
                }
                else if (pandaTransform.position.x > target.transform.position.x + 0.1f)
                {
                    pandaTransform.localEulerAngles = new Vector3(0, 0, -90);
                }
                pandaAnimator.Play("pandawalk", 0);
                // pandaMoveSpeed is the tween's length in seconds, so a larger value walks slower.
                pandaTransform.DOMove(target.transform.position, pandaMoveSpeed)
                    .SetEase(Ease.InOutQuad)
                    .OnComplete(() => {
                        PandaMoveDone(target.transform);
                    });
            }
        }
    }

    void PandaMoveDone(Transform targetTransform)
    {
        pandaAnimator.Play("pandaidle", 0);
        arrowToClickIndex++;
        // canClick comes back on even when a panel opens, but ArrowClicked still refuses input
        // while isQuestionPanelUp is set.
        canClick = true;
        if (targetTransform.name.Contains("checkpoint"))
        {
            foreach (BoxCollider2D bc2d in arrowColliders)
            {
                bc2d.enabled = false;
            }
            pandaLastCheckPointPosition = targetTransform.position;
            // The index stored here is already incremented, so a respawn resumes at the arrow
            // after this checkpoint.
            pandaLastCheckPointIndex = arrowToClickIndex;
            // question
            isQuestionPanelUp = true;
            questionPanelIndex = rndQuestion.getRandom(false);
            questionPanel.setCurrentChildIndex(questionPanelIndex);
            // Each scheme has an even chance.
            questionSchemeIndex = Random.value < 0.5f ? 0 : 1;
            questionPanelSchemes[questionPanelIndex][questionSchemeIndex].SetActive(true);
            questionPanel.gameObject.SetActive(true);
        }
        if (arrowToClickIndex >= arrows.Length)
        {
            canClick = false;
            // The win waits for the effect to finish; EndGame then calls die(1).
            Instantiate(goodEffectPrefab, pandaTransform.position, Quaternion.identity).ParticleSystemDone += EndGame;
        }
    }

    void EndGame(ParticleSystemEvent target)
    {
        canClick = false;
        Debug.Log("END GAME GOOD");
        die(1);
    }
    
    void putQ()
    {
        // This also gives the first question panel an empty list, which QuestionPictureClicked
        // needs before it calls Contains.
        alreadyClicked = new List<GameObject>();
        canClick = true;
    }
}
