/*
 * Moves target forever around a closed path through the five waypoints, one lap every four seconds
 * at a linear ease. It turns to look a tiny step ahead along the path as it goes.
 */
using UnityEngine;
using DG.Tweening;

public class Paths : MonoBehaviour {

	public Transform target;
	public PathType pathType = PathType.CatmullRom;
	public Vector3[] waypoints = new Vector3[]{
		new Vector3 (4, 2, 6),
		new Vector3 (8, 6, 14),
		new Vector3 (4, 6, 14),
		new Vector3 (0, 6, 6),
		new Vector3 (-3, 0, 0)
	};

	// Use this for initialization
	void Start()
	{
		target.DOPath(waypoints, 4, pathType)
			.SetOptions(true)
			.SetLookAt(.001f)
			.SetEase(Ease.Linear)
			.SetLoops(-1);
	}
}
