/*
 * Plays the Lion finish sequence: the animated lion fades in and the lion sound plays, then after
 * 3.2 seconds it walks forward for six seconds. It fades out and is deactivated before the stars
 * and lines are hidden and the static image fades in. The walk and the fades are awaited in order.
 */
using UnityEngine;
using System.Collections;

namespace BaseGameFrame
{
    public class LionGame : BaseGameFrame
    {
        private GameObject lionMoveObj;
        private GameObject lionStaticObj;

        private Animation lionMoveAnim;

        protected override void Start()
        {
            base.Start();
            lionMoveObj = transform.Find("lion").gameObject;
            lionMoveAnim = lionMoveObj.GetComponent<Animation>();
            lionStaticObj = transform.Find("constellation_lion_001").gameObject;
            lionMoveObj.SetActive(false);
            lionStaticObj.SetActive(false);
        }

        void Update()
        {

        }

        public override void Finish()
        {
            base.Finish();
            StartCoroutine(FinishEffect());
        }

        IEnumerator FinishEffect()
        {
            SoundManager.Instance.PlayAppearAudio();
            lionMoveObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(lionMoveObj.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
            SoundManager.Instance.PlayLionAudio();
            yield return new WaitForSeconds(3.2f);
            lionMoveAnim.CrossFade("walk", 1);
            float timeCount = 0;
            while(timeCount < 6)
            {
                // Unlike Translate, adding to localPosition moves along the parent's forward axis,
                // not the model's own; 20 units per second gives about 120 units over six seconds.
                lionMoveObj.transform.localPosition += 20 * Time.deltaTime * Vector3.forward;
                timeCount += Time.deltaTime;
                yield return null;
            }
            yield return StartCoroutine(AlphaChangeEffectCoroutine(lionMoveObj.GetComponentInChildren<Renderer>(), 1, 0, 1, null));
            lionMoveObj.SetActive(false);
            HideAllStar();
            SoundManager.Instance.PlayAppearAudio();
            lionStaticObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(lionStaticObj.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
        }
    }
}
