/*
 * After a 0.5s delay, finds the first child of the image sequence at Sign's good index and its
 * tween. From then on, every frame while Sign's child index is 1, it makes that sprite opaque and
 * kills its tween.
 */
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;

public class ImageFX : MonoBehaviour {
	public ObjectCombinationSign Sign;
	public ObjectSequence[] imageSequence;

	Transform childComponent;
	DOTweenAnimation TweenAnim;

	// Use this for initialization
	void Start () {
		StartCoroutine(checkInformation());
	}
	
	// Update is called once per frame
	void Update () {
		if(Sign.getChildIndex == 1) {
			childComponent.GetComponent<SpriteRenderer>().DOFade(1, 0).SetEase(Ease.Linear);
			TweenAnim.DOKill();
		}
	}

	System.Collections.IEnumerator checkInformation() {
		yield return new WaitForSeconds(.5f);

		Debug.Log(Sign.goodChildIndex);

		childComponent = imageSequence[Sign.goodChildIndex].transform.GetChild(0);
		TweenAnim = childComponent.GetComponent<DOTweenAnimation>();
	}
}
