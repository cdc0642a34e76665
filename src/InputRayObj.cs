/*
 * Exposes this object through a static instance whose active state can be toggled.
 */
using UnityEngine;

public class InputRayObj : MonoBehaviour {
	public static InputRayObj Instance;
	void Start()
	{
		Instance = this;
	}

	public void SetVisible(bool isVisible)
	{
		gameObject.SetActive (isVisible);
	}
}
