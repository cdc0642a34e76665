/*
 * Restarts the game once the pointer has stayed on this object for three seconds. While it stays,
 * the object grows from its base scale toward double size. If the pointer leaves first, the object
 * snaps back.
 */
using UnityEngine;

namespace Game
{
	public class Restart : MonoBehaviour {
		public static Restart Instance;

		void Awake()
		{
			Instance = this;
		}

		private bool isScale;
		private float timeCount;

		public void OnPointerExit()
		{
			isScale = false;
			timeCount = 0;
			this.transform.localScale =new Vector3 (62f, 32f, 32f);
		}

		public void OnPointerEnter()
		{
			isScale = true;
		}
			
		// Update is called once per frame
		void Update () {
			if(isScale)
			{
				timeCount += Time.deltaTime;
				if(timeCount>=3.0f)
				{
					RestartGame ();
				}
				else
				{
					// Scale grows linearly with dwell time: at timeCount 1.5, x = 62 + 62*1.5/3 =
					// 93, or 1.5 times base.
					this.transform.localScale = new Vector3 (62f + 62f * timeCount / 3f, 32f + 32f * timeCount / 3f, 32f + 32f * timeCount / 3f);
				}
			}
		}

		public void RestartGame()
		{
			timeCount = 0.0f;
			isScale = false;
			this.transform.localScale = new Vector3 (62f, 32f, 32f);
			SoundManager.Instance.PlayPickAudio();
			GameManager.Instance.RestartGame();
			// Hides the button, which also stops its Update until it is reactivated.
			gameObject.SetActive (false);
		}
	}
}
