/*
 * Rain ritual effect: after 0.2 s it plays the rain sound and shows rainGo for two seconds.
 */
using UnityEngine;
using System.Collections;

public class Ritual_Rain : Ritual {

	public GameObject rainGo;
	
	public override IEnumerator RitualEffectCO()
	{
		Debug.Log ("RITUAL RAIN!");

		yield return new WaitForSeconds(0.2f);
		SfxController.instance.PlaySound ("effect_rain");
		rainGo.SetActive(true);

		yield return new WaitForSeconds (2f);
		rainGo.SetActive (false);
	}
}
