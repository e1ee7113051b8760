/*
 * Starting a dance or clicking the shaman plays the Dance 1 state and logs a message, while
 * stopping returns it to Idle.
 */
using UnityEngine;

public class Shaman : MonoBehaviour {

	// Animator
	public Animator animator;

	public void StopDancing()
	{
		animator.Play ("Idle");
	}

	public void StartDancing()
	{
		SwitchAnim ();
	}

	void OnMouseUpAsButton(){
		SwitchAnim ();
	}

	void SwitchAnim()
	{
		Debug.Log ("SWITCH TO NEXT ANIM");
		animator.Play("Dance 1");
	}
}
