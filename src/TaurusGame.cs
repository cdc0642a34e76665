/*
 * Plays a finishing sequence for one frame. An animated model fades in, a sound plays, and after a
 * wait the model crossfades to "run" and moves forward for six seconds. It then fades out, the
 * stars are hidden and a static model fades in. Start finds both children by name and hides them.
 */
using UnityEngine;
using System.Collections;

public class TaurusGame : BaseGameFrame.BaseGameFrame {

	private GameObject taurusMoveObj;
	private GameObject taurusStaticObj;

	Animation taurusMoveAnim;

	protected override void Start ()
	{
		base.Start();
		taurusMoveObj = transform.Find ("Taurus").gameObject;
		taurusMoveAnim = taurusMoveObj.GetComponent<Animation> ();
		taurusStaticObj = transform.Find ("constellation_taurus_001").gameObject;
		taurusMoveObj.SetActive (false);
		taurusStaticObj.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	}
		
	public override void Finish()
	{
		base.Finish ();
		StartCoroutine (FinishEffect());
	}
	IEnumerator FinishEffect()
	{
		SoundManager.Instance.PlayAppearAudio();
		taurusMoveObj.SetActive (true);
		// Fades only the first Renderer found on the model or its children.
		yield return StartCoroutine(AlphaChangeEffectCoroutine(taurusMoveObj.GetComponentInChildren<Renderer>(),0,1.0f,1.0f));
		SoundManager.Instance.PlaySoundWithID (3);
		yield return new WaitForSeconds (4.5f);
		taurusMoveAnim.CrossFade ("run", 1);
		float timeCount=0;
		while(timeCount<6.0f)
		{
			// Translate moves along the model's own forward axis at 100 units per second, about
			// 600 units over the six seconds.
			taurusMoveObj.transform.Translate (100.0f*Time.deltaTime*Vector3.forward);
			timeCount += Time.deltaTime;
			yield return null;
		}
		yield return StartCoroutine(AlphaChangeEffectCoroutine(taurusMoveObj.GetComponentInChildren<Renderer>(),1,0,1));
		taurusMoveObj.SetActive(false);
		HideAllStar ();
		SoundManager.Instance.PlayAppearAudio();
		taurusStaticObj.SetActive (true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(taurusStaticObj.GetComponentInChildren<Renderer>(),0,1,1));
	}
}
