using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Moves checkpoints around the fire on a skewed ellipse that rotates by speed each frame.
/// </summary>
public class Ellipse : MonoBehaviour
{
	public int direction = -1;
	public float radius = 2.5f;
	private float angle = 0;
	[Range (1, 2)]
	public float skewX;
	[Range (1, 2)]
	public float skewY;
	[Range (0, 0.05f)]
	public float speed;
	public float minSkew = 1;
	public float maxSkew = 1.5f;
	private bool skewNoise = true;
	
	public GameObject chkpntPrefab;
	public List<CheckPoint> adeptPoints;
	private int currentId = 0;

	public GameObject fire;

	private static Ellipse _instance;
	public static Ellipse instance {
		get {
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void Start ()
	{
	}


	void Update ()
	{
		// Speed is added per frame, not scaled by deltaTime.
		angle += speed;
		UpdateEllipseCkptPos();

		//SKEW
		if (skewNoise) {
			// Perlin noise times a random sign nudges skewY, and it only moves outward while below
			// maxSkew and inward while above minSkew.
			float addedOffset = Mathf.PerlinNoise(Time.time, 0.0f) * UnityEngine.Random.Range (-1f, 1f);
			float targetValue = skewY;
			if ((addedOffset > 0 && skewY < maxSkew)) {
				targetValue = skewY + addedOffset;
			}
			if ((addedOffset < 0 && skewY > minSkew)) {
				targetValue = skewY + addedOffset;
			}
			skewY = Mathf.Lerp (skewY, targetValue, Time.deltaTime * 3);
		}
	}

	public void setMinSpeed() {
		this.speed = 0.002f;
	}

	public void setMidSpeed() {
		this.speed = 0.005f;
	}

	public void setMaxSpeed() {
		this.speed = 0.010f;
	}

	//restituisce il punto di ingresso (nel sistema di coordinate locale dell'ellisse) dell'adepto passato in input sulla base della sua posizione in 2D
	public Vector3 GetEntryPoint(Vector3 adeptPos)
	{
		// Returns the point on the ellipse in the direction of the adept from the fire; Acos only
		// gives 0..pi, so the sign of the direction's y chooses the lower half.
		Vector3 dir = adeptPos - fire.transform.position;
		int arccosinvert = 1;
		Vector3 v2 = Vector3.right;
		float dot = Vector3.Dot(dir, v2);
		float angle = Mathf.Acos(dot / (dir.magnitude * v2.magnitude));
		if (dir.y < 0)
			arccosinvert = -1;
		
		return new Vector3(Mathf.Cos(angle * arccosinvert) * radius * skewX, Mathf.Sin(angle * arccosinvert) * radius * skewY, 0);
	}

	/// <summary>
	/// Ids are handed out in sequence, so they stay in the range 0..count-1 while removals shift
	/// them down.
	/// </summary>
	public CheckPoint AddEllipseCkpt()
	{
		GameObject gObject = Instantiate(chkpntPrefab);
		CheckPoint checkPoint = gObject.GetComponent<CheckPoint>();
		checkPoint.id = currentId++;
		adeptPoints.Add(checkPoint);

		return checkPoint;
	}

	public void UpdateEllipseCkptPos()
	{
		foreach (CheckPoint checkPoint in adeptPoints)
		{
			checkPoint.transform.position = GetPos(checkPoint.id);
		}
	}

	//rimuove il punto di checkpoint passato in input
	public void RemoveEllipseCkpt(CheckPoint chkptToDestroy)
	{
		// Closes the gap left by the removed id so the remaining ids stay contiguous.
		int chkptId = chkptToDestroy.id;
		foreach (CheckPoint chckpt in adeptPoints)
		{
			if (chckpt.id > chkptId)
				chckpt.id--;
		}
		adeptPoints.Remove(chkptToDestroy);
		currentId--;
		Destroy(chkptToDestroy.gameObject);
	}

	//resituisce un punto di chechpoint libero sulla frontiera dell'ellisse
	public CheckPoint GetFreeEllipseCkpt(Vector3 adeptPos)
	{
		float minDistance = float.MaxValue;
		CheckPoint nearest = null;
		foreach (CheckPoint chckpt in adeptPoints)
		{
			float distance = (chckpt.transform.position - adeptPos).magnitude;
			if (distance < minDistance)
			{
				minDistance = distance;
				nearest = chckpt;
			}
		}
		return nearest;
	}

	/// <summary>
	/// Checkpoint 0 sits at the base angle; the others are spaced out by their id.
	/// </summary>
	private Vector3 GetPos(int chkptId)
	{
		float newangle;
		if (chkptId == 0)
			newangle = angle;
		else
		{
			// Evenly spaced: with 6 checkpoints this gives 60.
			float stepAngle = 360f / currentId;
			newangle = angle + stepAngle * chkptId;
		}
		float x = Mathf.Sin((angle * direction) - (newangle * Mathf.Deg2Rad)) * skewX * radius;
		float z = Mathf.Cos((angle * direction) - (newangle * Mathf.Deg2Rad)) * skewY * radius;
		// The ellipse's vertical coordinate is written to both y and z.
		return new Vector3(x, z, z);
	}

	public void StartSkewNoise() {
		skewNoise = true;
	}

	public void StopSkewNoise() {
		skewNoise = false;
	}
}
