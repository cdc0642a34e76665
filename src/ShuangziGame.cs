/*
 * Plays a finishing sequence in which two child meshes of moveObj fade in together, hold, and fade
 * out together. The stars are then hidden and staticObj fades in. Both objects are assigned from
 * outside this class and hidden at Start.
 */
using UnityEngine;
using System.Collections;

public class ShuangziGame : BaseGameFrame.BaseGameFrame {

	public GameObject moveObj;
	public GameObject staticObj;

	protected override void Start ()
	{
		base.Start();
		moveObj.SetActive (false);
		staticObj.SetActive (false);
	}

	public override void Finish()
	{
		base.Finish ();
		StartCoroutine (FinishEffect());
	}
	IEnumerator FinishEffect()
	{
		SoundManager.Instance.PlayAppearAudio();
		moveObj.SetActive (true);
		var child1 = moveObj.transform.Find ("polySurface71").GetComponent<Renderer> ();
		var child2 = moveObj.transform.Find ("polySurface76").GetComponent<Renderer> ();
		// The first fade is not awaited while the second is; both last 3 seconds, so they end
		// together.
		StartCoroutine (AlphaChangeEffectCoroutine (child1, 0, 1.0f, 3.0f));
		yield return StartCoroutine(AlphaChangeEffectCoroutine(child2,0,1.0f,3.0f));
		yield return new WaitForSeconds (3.0f);
		StartCoroutine (AlphaChangeEffectCoroutine (child1, 1.0f, 0, 3.0f));
		yield return StartCoroutine(AlphaChangeEffectCoroutine(child2,1.0f,0,3.0f));
		SoundManager.Instance.PlayAppearAudio();
		staticObj.SetActive (true);
		HideAllStar ();
		yield return StartCoroutine(AlphaChangeEffectCoroutine(staticObj.GetComponent<Renderer> (),0,1.0f,3.0f));
	}

}
