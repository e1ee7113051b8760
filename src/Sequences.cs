/*
 * After a one-second wait, loops a DOTween sequence back and forth forever. The cube moves +6 on x
 * over duration while rotating to 45 degrees and back, and its color turns yellow during the
 * second half.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class Sequences : MonoBehaviour {

	public Transform cube;
	public float duration = 4f;

	// Use this for initialization
	IEnumerator Start()
	{
		yield return new WaitForSeconds(1f);

		Sequence s = DOTween.Sequence();
		s.Append(cube.DOMoveX(6, duration).SetRelative().SetEase(Ease.InOutQuad));
		// Two yoyo loops of duration/2 fill the whole move: with a duration of 4, it reaches 45
		// degrees by 2 s and is back by 4 s.
		s.Insert(0, cube.DORotate(new Vector3(0, 45, 0), duration/2).SetEase(Ease.InQuad).SetLoops(2, LoopType.Yoyo));
		s.Insert(duration/2, cube.GetComponent<Renderer>().material.DOColor(Color.yellow, duration/2));
		s.SetLoops(-1, LoopType.Yoyo);
	}
}
