// A small working replacement for DOTween (DG.Tweening), written for this project's callers: the animation component
// only has to exist (callers look it up and DOKill it).
using UnityEngine;

namespace DG.Tweening {
    public class DOTweenAnimation : MonoBehaviour {
    }
}
