/*
 * Plays the finishing sequence for one frame. After the base Finish, a coroutine fades in an
 * animated figure and plays its "arrow" animation. It then fades in an arrow and enables its
 * MoveForward component. Next the figure fades out, the stars are hidden and a static model fades
 * in. Start finds the three children by name and hides them, so only this sequence reveals them.
 */
using UnityEngine;
using System.Collections;

public class RenmaGame : BaseGameFrame.BaseGameFrame {

	private GameObject renmaArrow;

	private GameObject renmaMoveObj;
	private GameObject renmaStaticObj;

	private Animation renmaAnim;
	protected override void Start ()
	{
		base.Start();
		renmaArrow= transform.Find("renma_arrow").gameObject;
		renmaMoveObj= transform.Find("renma").gameObject;
		renmaStaticObj= transform.Find("constellation_renma_001").gameObject;
		renmaAnim= renmaMoveObj.GetComponent<Animation>();
		renmaArrow.SetActive(false);
		renmaMoveObj.SetActive (false);
		renmaStaticObj.SetActive (false);
	}

	public override void Finish()
	{
		base.Finish ();
		StartCoroutine (FinishEffect());
	}
	IEnumerator FinishEffect()
	{
		SoundManager.Instance.PlayAppearAudio();
		renmaMoveObj.SetActive (true);
		// Each yield on AlphaChangeEffectCoroutine waits for the fade to finish before the next
		// step; here the figure's mesh goes from alpha 0 to 1 over 3 seconds.
		yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaMoveObj.transform.Find("polySurface228").GetComponent<Renderer>(),0,1.0f,3.0f));
		yield return new WaitForSeconds(1.0f);
		renmaAnim.CrossFade("arrow");
		yield return new WaitForSeconds(3.0f);
		renmaArrow.SetActive (true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaArrow.GetComponent<Renderer>(),0,1.0f,1.0f));
		SoundManager.Instance.PlaySoundWithID (1);
		// The arrow starts moving only after it has fully faded in.
		renmaArrow.GetComponent<MoveForward> ().enabled = true;
		yield return new WaitForSeconds (2.0f);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaMoveObj.transform.Find("polySurface228").GetComponent<Renderer>(),1,0.0f,3.0f));
		yield return new WaitForSeconds (1.0f);
		renmaStaticObj.SetActive (true);
		HideAllStar ();
		SoundManager.Instance.PlayAppearAudio();
		yield return StartCoroutine(AlphaChangeEffectCoroutine(renmaStaticObj.GetComponent<Renderer>(),0,1.0f,3.0f));
		yield return new WaitForSeconds (1.0f);
		// The figure is deactivated only after the static model has finished fading in.
		renmaMoveObj.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
