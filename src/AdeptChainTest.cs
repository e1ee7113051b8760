/*
 * Test hooks for UI buttons: one adds an adept through the factory, the other kills a randomly
 * chosen existing adept.
 */
using UnityEngine;

public class AdeptChainTest : MonoBehaviour {

	public void UIaddAdept () {
		AdeptFactory.instance.CreateAdept();
	}

	public void UIremoveAdept () {
		if (FindObjectsOfType<Adept>().Length == 0) return;
		AdeptFactory.instance.KillAdept(FindObjectsOfType<Adept>()[Random.Range (0, FindObjectsOfType<Adept>().Length)]);
	}
}
