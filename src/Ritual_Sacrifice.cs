/*
 * Sacrifice ritual effect: the first selected adept jumps to the origin, the fire flares red, and
 * then the adept is killed.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Ritual_Sacrifice : Ritual {

	public GameObject fireGo;
	
	public override IEnumerator RitualEffectCO()
	{

		Debug.Log ("RITUAL SACRIFICE!");
		// At least one adept must have been added through RitualManager.AddSelectedAdept.
		Adept adept = selectedAdepts [0];
		adept.RemoveMovements ();
		float jumpDuration = 0.7f;
		adept.transform.DOMove (Vector3.zero, jumpDuration).SetEase (Ease.InOutCubic);
		SfxController.instance.PlaySound ("effect_shout");
		adept.Animate ("Fire");
		// The fire appears 0.2 s before the 0.7 s jump ends.
		yield return new WaitForSeconds(jumpDuration - 0.2f);

		fireGo.SetActive (true);
		SfxController.instance.PlaySound ("effect_fire");
		fireLight.color = Color.red;
		fireLight.intensity = 2f;
		yield return new WaitForSeconds(0.5f);
		fireLight.color = new Color(1f, 0.5f, 0f);
		fireLight.intensity = 0.7f;
		AdeptFactory.instance.KillAdept (adept);
		fireGo.SetActive (false);
	}
}
