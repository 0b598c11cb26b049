/*
 * Slides 20 units right over 54 seconds, looping forever.
 */
using UnityEngine;
using DG.Tweening;

public class FrogController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        transform.DOMoveX(transform.position.x + 20, 54).SetEase(Ease.Linear).SetLoops(-1);
	}
}
