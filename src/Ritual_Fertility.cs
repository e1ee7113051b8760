/*
 * Fertility ritual effect. Two different random adepts walk to startPivotTr and are hidden for 1.5
 * s while a sound plays. A new adept is then created before both of them return to the ellipse.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections;

public class Ritual_Fertility : Ritual {

	public GameObject startPivotTr;

	public override IEnumerator RitualEffectCO()
	{
		Debug.Log ("RITUAL FERTILITY!");
		
		Adept[] adepts = FindObjectsOfType<Adept>();
		// With fewer than two adepts no distinct pair exists, and the draw loop below could not
		// end.
		if (adepts.Length < 2) yield break;
		Adept adept1 = RandomUtilities.UniformFromList<Adept> (adepts);
		Adept adept2 = null;

		// Draws until the second adept differs from the first.
		while(true) {
			adept2 = RandomUtilities.UniformFromList<Adept> (adepts);
			if (adept2 != adept1) break;
		}

		yield return new WaitForSeconds(0.2f);
		adept1.Animate ("Walk");
		adept2.Animate ("Walk");
		adept1.RemoveMovements ();
		adept2.RemoveMovements ();
		adept1.followPos = startPivotTr.transform.position;
		adept2.followPos = startPivotTr.transform.position;

		yield return new WaitForSeconds(1f);

		adept1.gameObject.SetActive (false);
		adept2.gameObject.SetActive (false);
		SfxController.instance.PlaySound ("effect_sex");
		yield return new WaitForSeconds(1.5f);

		AdeptFactory.instance.CreateAdept();
		adept1.gameObject.SetActive (true);
		adept2.gameObject.SetActive (true);
		adept1.GoToEllipse ();
		adept2.GoToEllipse ();
	}
}
