/*
 * A point on the ellipse whose id is its slot index, renumbered by Ellipse when a checkpoint is
 * removed.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
	
	public int id;
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
