/*
 * Plays a finishing sequence in which an animated model fades in with its idle at half speed.
 * After a wait it walks along world x at 400 units per second while rolling by -5 degrees per
 * second about z. It fades out during the second leg of the walk, after which the stars are hidden
 * and a static model fades in.
 */
using UnityEngine;
using System.Collections;

public class TianxieGame : BaseGameFrame.BaseGameFrame {

	private GameObject tianxieMoveObj;
	private GameObject tianxieStaticObj;

	Animation tianxieMoveAnim;

	protected override void Start ()
	{
		base.Start();
		tianxieMoveObj = transform.Find ("xiezi").gameObject;
		tianxieStaticObj = transform.Find ("constellation_xiezi_001").gameObject;
		tianxieMoveAnim = tianxieMoveObj.GetComponent<Animation> ();
		tianxieMoveObj.SetActive (false);
		tianxieStaticObj.SetActive (false);
	}

	public override void Finish()
	{
		base.Finish ();
		StartCoroutine (FinishEffect());
	}
	IEnumerator FinishEffect()
	{
		SoundManager.Instance.PlayAppearAudio();
		Renderer rendererCom=tianxieMoveObj.transform.Find ("polySurface3").GetComponent<Renderer> ();
		// Halves the idle animation's speed before the model becomes visible.
		tianxieMoveAnim ["idle"].speed = 0.5f;
		tianxieMoveObj.SetActive (true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom,0,1.0f,3.0f));
		yield return new WaitForSeconds (3.0f);
		float timeCount = 0;
		tianxieMoveAnim ["walk"].speed = 0.8f;
		tianxieMoveAnim.CrossFade ("walk");
		// First leg: 3.5 seconds of motion, about 1400 units along x and -17.5 degrees of roll.
		while(timeCount<3.5f)
		{
			timeCount += Time.deltaTime;
			tianxieMoveObj.transform.position += new Vector3 (Time.deltaTime * 400f, 0, 0);
			tianxieMoveObj.transform.localEulerAngles +=new Vector3 (0,0,-5*Time.deltaTime);
			yield return null;
		}
		// This fade-out is not awaited, so it runs during the second 3-second leg and both end
		// together before the model is deactivated.
		StartCoroutine(AlphaChangeEffectCoroutine(rendererCom,1,0,3.0f));
		timeCount = 0;
		while(timeCount<3.0f)
		{
			timeCount += Time.deltaTime;
			tianxieMoveObj.transform.position += new Vector3 (Time.deltaTime * 400f, 0, 0);
			tianxieMoveObj.transform.localEulerAngles +=new Vector3 (0,0,-5*Time.deltaTime);
			yield return null;
		}
		tianxieMoveObj.SetActive(false);
		HideAllStar ();
		SoundManager.Instance.PlayAppearAudio();
		tianxieStaticObj.SetActive (true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(tianxieStaticObj.GetComponent<Renderer>(),0,1,3.0f));
	}

	// Update is called once per frame
	void Update () {

	}
}
