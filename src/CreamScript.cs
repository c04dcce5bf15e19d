/*
 * Picks one jar and the matching listen button for each instance, then turns a mouse-down on
 * either one into a public event that carries the instance. The randomizer is static. The first
 * instance to run Start builds it from its own jars, and every later instance draws from that
 * shared one.
 */
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using UnityEngine.Events;

public class CreamScript : MonoBehaviour
{
    public event UnityAction<CreamScript> JarClicked;
    public event UnityAction<CreamScript> ListenClicked;

    //note: must be static because the object is instantiated 3 times - and they must be different
    static Randomizer jarRandom;
    public ObjectSequence jars;
    public ObjectSequence creems;
    public ObjectSequence listenButtons;


    // Use this for initialization
    private void Start()
    {
        if (jarRandom == null)
        {
            jarRandom = Randomizer.CreateRandomizer<EduUtils.GameUtil.RandomizerRules.SemiRandom>(jars.children, false);
        }
        // The same index drives both sequences, so a jar and its listen button stay paired.
        int rnd = jarRandom.getRandom();

        jars.setCurrentChildIndex(rnd);
        //listen button
        listenButtons.setCurrentChildIndex(rnd);
        // Handlers go on the chosen children only, so clicks on hidden jars or buttons raise
        // nothing.
        listenButtons.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += doListenClick;

        //creem mouseevent
        jars.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += doJarClick;
    }

    private void doJarClick(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (JarClicked != null)
                {
                    JarClicked(this);
                }
                break;

            default:
                break;
        }
    }

    private void doListenClick(GameObject target, MouseEventType type)
    {
        switch (type)
        {
            case MouseEventType.MouseDown:
                if (ListenClicked != null)
                {
                    ListenClicked(this);
                }
                break;

            default:
                break;
        }
    }
}
