/*
 * Plays a finishing sequence in which one child mesh of moveObj fades in over 3 seconds, holds for
 * 5 and fades out over 3. The stars are then hidden and staticObj fades in. Both objects are
 * assigned from outside this class and hidden at Start.
 */
using UnityEngine;
using System.Collections;

public class VirginGame : BaseGameFrame.BaseGameFrame {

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
		var child1 = moveObj.transform.Find ("polySurface81").GetComponent<Renderer> ();
		yield return StartCoroutine (AlphaChangeEffectCoroutine (child1, 0, 1.0f, 3.0f));
		yield return new WaitForSeconds (5.0f);
		yield return StartCoroutine (AlphaChangeEffectCoroutine (child1, 1.0f, 0, 3.0f));
		SoundManager.Instance.PlayAppearAudio();
		HideAllStar ();
		staticObj.SetActive (true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(staticObj.GetComponent<Renderer> (),0,1.0f,3.0f));
	}
}
