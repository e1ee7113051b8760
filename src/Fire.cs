/*
 * Plays a named state on the attached Animator.
 */
using UnityEngine;

public class Fire : MonoBehaviour {

    public Animator animator;

	void PlayAnim(string s)
    {
        animator.Play(s);
    }
}
