using UnityEngine;
using DG.Tweening;

public class Follow : MonoBehaviour {

	public Transform target;

	Vector3 targetLastPos;

	Tweener tween;

	// Use this for initialization
	void Start () {
	
		// Auto-kill is off so the finished tween stays reusable for ChangeEndValue and Restart in
		// Update.
		tween = transform.DOMove (target.position, 2f).SetAutoKill (false);

		targetLastPos = target.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		if (targetLastPos == target.position) {
			return;
		}

		// Position changed
		tween.ChangeEndValue (target.position, true).Restart ();
		targetLastPos = target.position;
	}
}
