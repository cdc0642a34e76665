/*
 * Drives the title screen. The start object pulses its alpha until the pointer rests on it, then
 * grows until its x scale reaches 70. At that point the start object and logo fade out, the game
 * frames are shown and ball input is enabled. Start hides the explode and restart objects,
 * disables CameraMiddleInputManager, and a few frames later hides all star frames and copies the
 * start frame's balls into CheckObj. When CheckObj.restart is set, the intro is skipped and the
 * fade-out begins at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartGame : BaseGameFrame.BaseGameFrame {

	public static StartGame Instance = null;

	private GameObject startObj;
	private GameObject logoObj;
	private GameObject explodeObj;


	private GameObject restartUIObj;

	public BaseGameFrame.BaseGameFrame startGameFrame;

	public Camera startGameCam;

	public float scaleSpeed=5.0f;
	private bool scale;
	/// <summary>
	/// Alpha change per second for the idle pulse; it starts at -0.3, and Update flips it to +0.5
	/// or -0.5 whenever alpha leaves the 0..1 range.
	/// </summary>
	private float alphaArgs=-0.3f;
	private Vector3 originalScale;

	private AudioClip clip;
	/// <summary>
	/// Once true, pointer enter no longer starts scaling and pointer exit no longer resets the
	/// scale.
	/// </summary>
	private bool start;

	void OnPointerEnter()
	{
		if (!start)
		{
			SoundManager.Instance.PlayPickAudio();
			Color originalColor=startObj.transform.GetComponent<Renderer> ().material.color;
			// Makes the button fully opaque as growth begins, replacing whatever alpha the pulse
			// had reached.
			startObj.transform.GetComponent<Renderer> ().material.color=new Vector4 (originalColor.r,originalColor.g,originalColor.b,1);
			scale = true;
		}

	}

	void OnPointerExit()
	{
		if(!start)
		{
			startObj.transform.localScale = originalScale;
		}
		scale = false;
	}

	protected override void Start ()
	{
		base.Start ();
		Instance = this;
		startObj = gameObject;
		logoObj =this.transform.parent.Find ("logo").gameObject;
		originalScale = startObj.transform.localScale;

		explodeObj = this.transform.parent.Find ("start_explode").gameObject;
		explodeObj.SetActive (false);
		restartUIObj = this.transform.parent.Find ("restart").gameObject;
		restartUIObj.SetActive (false);

		CameraMiddleInputManager.Instance.SetEnable (false);
		StartCoroutine (HideAllStarEnumerator());

		if(CheckObj.restart)
		{
			start = true;
			StartCoroutine (HideLogoAndStartInTime ());
		}

		const string appId = "YOUR_BUGLY_APP_ID";
		BuglyAgent.InitWithAppId(appId);
		BuglyAgent.EnableExceptionHandler();
	}

	public void CreateMainStartTriangle()
	{
		startGameFrame = transform.parent.GetComponentInChildren<BaseGameFrame.BaseGameFrame> ();
		startGameCam = transform.GetComponentInChildren<Camera> ();
		List<BallFunction> list = startGameFrame.ballFunctionList;
		CheckObj.Instance.objList = new List<GameObject> ();
		for (int i = 0; i < list.Count; i++) 
		{
			// Each ball is offset 50 units up, projected through the start frame's camera, and
			// placed at the same viewport point of the main camera, so the copies land at matching
			// screen positions in the main view.
			Vector3 vec1 = startGameCam.WorldToViewportPoint (list [i].transform.position+new Vector3(0f,50f,0f));
			// Clones the ball's parent object, not the ball itself.
			var temp = GameObject.Instantiate (list [i].transform.parent.gameObject);
			temp.transform.position = Camera.main.ViewportToWorldPoint (vec1);
			temp.transform.parent = CheckObj.Instance.transform;
			CheckObj.Instance.objList.Add (temp);
		}
		CheckObj.Instance.ResetLineRendererList ();
	}

	IEnumerator HideAllStarEnumerator()
	{
		// The frame delays let other components run their Start before GameManager and CheckObj
		// are used here.
		yield return null;
		yield return null;
		GameManager.Instance.HideAllStarFrame ();
		yield return null;
		CreateMainStartTriangle ();
	}

	public void ShowRestart()
	{
	}

	// Update is called once per frame
	void Update () {
		if (scale) {

			// Grows all axes by scaleSpeed per second; with the default 5, going from an x scale
			// of 60 to 70 takes two seconds.
			startObj.transform.localScale += new Vector3 (Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed, Time.deltaTime * scaleSpeed);
			if (startObj.transform.localScale.x >= 70) {
				SoundManager.Instance.PlayPickAudio();
				scale = false;
				start = true;
				CheckObj.Instance.gameObject.SetActive (true);
				InputRayObj.Instance.SetVisible (false);
				StartCoroutine (HideLogoAndStartInTime ());
			}
		} else {
			Color originalColor=startObj.transform.GetComponent<Renderer> ().material.color;
			// When not growing, alpha drifts by alphaArgs per second and reverses at the bounds,
			// giving a pulse.
			startObj.transform.GetComponent<Renderer> ().material.color = new Vector4 (originalColor.r, originalColor.g, originalColor.b, originalColor.a+alphaArgs*Time.deltaTime);
			if(startObj.transform.GetComponent<Renderer> ().material.color.a<0.0f)
			{
				alphaArgs = 0.5f;
			}
			if(startObj.transform.GetComponent<Renderer> ().material.color.a>1.0f)
			{
				alphaArgs = -0.5f;
			}
		}
	}


	/// <summary>
	/// Records up to 10 seconds of audio at 8000 Hz from the default microphone into clip; an empty
	/// device list is only logged, and recording is still attempted.
	/// </summary>
	void RecordClip()
	{
		var devices = Microphone.devices;
		if(devices.Length==0)
		{
			Debug.LogError ("Microphone.devices is null");
		}
		foreach(string temp in Microphone.devices)
		{
			Debug.Log ("device name = " + temp);
		}
		if(devices.Length<=0)
		{
			Debug.LogError ("no mic device");
		}
		clip = Microphone.Start(null, false,10,8000);
	}

	/// <summary>
	/// Stops the default microphone and hands the recorded clip to SoundManager.
	/// </summary>
	void StopAndPlayClip()
	{
		Microphone.End (null);
		SoundManager.Instance.PlayAudioClip (clip);
	}

	/// <summary>
	/// Fades the start object and logo out over 3 seconds, with the explode effect shown for the
	/// first second. After the full 3 seconds it hides both and swaps in the game frames. It then
	/// resets CheckObj's lines and turns on ball input.
	/// </summary>
	IEnumerator HideLogoAndStartInTime()
	{
		explodeObj.SetActive (true);
		AlphaChangeEffect(startObj.transform.GetComponent<Renderer>(),1,0,3.0f);
		AlphaChangeEffect (logoObj.transform.GetComponent<Renderer> (), 1,0,3.0f);
		yield return new WaitForSeconds (1.0f);
		explodeObj.SetActive (false);
		yield return new WaitForSeconds (2.0f);
		startObj.SetActive (false);
		logoObj.SetActive (false);
		GameManager.Instance.HideOtherStarFrame ();
		GameManager.Instance.ShowMainCamTriangle ();
		CheckObj.Instance.ResetLineRendererList ();
		BallFunction.enable=true;
	}

	/// <summary>
	/// Starts the same fade-out as the scaling path, but also hides the start frame and leaves the
	/// input ray visible.
	/// </summary>
	public void CheckOverStart()
	{
		startGameFrame.gameObject.SetActive (false);
		SoundManager.Instance.PlayPickAudio();
		scale = false;
		start = true;
		CheckObj.Instance.gameObject.SetActive (true);
		StartCoroutine (HideLogoAndStartInTime ());
	}
}
