/*
 * Sets a LensFlare's brightness to (strength + extra) divided by the square root of the distance
 * to the main camera, every 0.2 s. SetExtraFlare adds 70% of strength and recalculates at once
 * when the flag changes. At distance 100 and strength 1, brightness goes from 0.1 to 0.17.
 */
using System.Collections;
using UnityEngine;

public class LensFlareControl : MonoBehaviour
{
	public float strength = 1f;
	
	private LensFlare flare;
	private float extraStrength;
	private bool mOldExtra;
	
	public void SetExtraFlare (bool extra)
	{
		if (extra) {
			extraStrength = strength * 0.7f;
		} else {
			extraStrength = 0;
		}

		if (mOldExtra != extra) {
			Calculate ();
		}
		mOldExtra = extra;
	}
	
	void Start ()
	{
		flare = GetComponent <LensFlare>();
		// Without a LensFlare, no updates run.
		if (flare) {
			StartCoroutine (Tick ());
		}
	}
	
	IEnumerator Tick ()
	{
		while (true) {
			Calculate ();
			yield return new WaitForSeconds (0.2f);
		}
	}
	
	void Calculate()
	{
		Vector3 diff = transform.position - Camera.main.transform.position;
		float dist = diff.magnitude;
		flare.brightness = (strength + extraStrength) / Mathf.Sqrt (dist);
	}
}
