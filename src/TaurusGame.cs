using UnityEngine;
using System.Collections;

/// <summary>
/// The fields are named cancer but refer to the Taurus model and its constellation.
/// </summary>
public class TaurusGame : BaseGameFrame.BaseGameFrame {

	private GameObject cancerMoveObj;
	private GameObject cancerStaticObj;

	Animation cancerMoveAnim;

	protected override void Start ()
	{
		base.Start();
		cancerMoveObj = transform.Find ("Taurus").gameObject;
		cancerMoveAnim = cancerMoveObj.GetComponent<Animation> ();
		cancerStaticObj = transform.Find ("constellation_taurus_001").gameObject;
		cancerMoveObj.SetActive (false);
		cancerStaticObj.SetActive (false);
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
		cancerMoveObj.SetActive (true);
		// Uses only the first Renderer in the children, so only that mesh fades.
		yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(),0,1.0f,1.0f));
		SoundManager.Instance.PlaySoundWithID (3);
		yield return new WaitForSeconds (4.5f);
		// The second argument is the blend time of 1 second into "run".
		cancerMoveAnim.CrossFade ("run", 1);
		float timeCount=0;
		while(timeCount<6.0f)
		{
			// Moves forward at 100 units per second for 6 seconds, about 600 units in total.
			cancerMoveObj.transform.Translate (100.0f*Time.deltaTime*Vector3.forward);
			timeCount += Time.deltaTime;
			yield return null;
		}
		yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(),1,0,1));
		cancerMoveObj.SetActive(false);
		HideAllStar ();
		SoundManager.Instance.PlayAppearAudio();
		cancerStaticObj.SetActive (true);
		yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerStaticObj.GetComponentInChildren<Renderer>(),0,1,1));
	}
}
