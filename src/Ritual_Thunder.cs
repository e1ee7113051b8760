/*
 * Thunder ritual effect: after 0.2 s it plays the thunder sound and shows thunderGo for two
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class Ritual_Thunder : Ritual {

	public GameObject thunderGo;
	
	public override IEnumerator RitualEffectCO()
	{
		Debug.Log ("RITUAL THUNDER!");

		yield return new WaitForSeconds(0.2f);
		SfxController.instance.PlaySound ("effect_thunder");
		thunderGo.SetActive(true);

		yield return new WaitForSeconds (2f);
		thunderGo.SetActive (false);
	}
}
