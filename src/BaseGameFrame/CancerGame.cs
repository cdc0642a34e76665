/*
 * Plays the Cancer finish sequence: after the base reports completion, the animated crab fades in,
 * waits, walks sideways for six seconds, then fades out and is deactivated. The stars and lines
 * are then hidden and the static image fades in. Each fade is awaited with yield return, so the
 * steps run strictly one after another.
 */
using UnityEngine;
using System.Collections;

namespace BaseGameFrame
{
    public class CancerGame : BaseGameFrame
    {
        private GameObject cancerMoveObj;
        private GameObject cancerStaticObj;

        private Animation cancerMoveAnim;

        protected override void Start()
        {
            base.Start();
            cancerMoveObj = transform.Find("Cancer").gameObject;
            cancerMoveAnim = cancerMoveObj.GetComponent<Animation>();
            cancerStaticObj = transform.Find("constellation_cancer_001").gameObject;
            cancerMoveObj.SetActive(false);
            cancerStaticObj.SetActive(false);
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
            cancerMoveObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
            yield return new WaitForSeconds(1.2f);
            cancerMoveAnim.CrossFade("walk", 0.7f);
            float timeCount = 0;
            while(timeCount < 6)
            {
                // Translate moves in the object's own space, so the walk follows the model's left
                // axis at 20 units per second, about 120 units over six seconds.
                cancerMoveObj.transform.Translate(20 * Time.deltaTime * Vector3.left);
                timeCount += Time.deltaTime;
                yield return null;
            }
            yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerMoveObj.GetComponentInChildren<Renderer>(), 1, 0, 1, null));
            cancerMoveObj.SetActive(false);
            HideAllStar();
            SoundManager.Instance.PlayAppearAudio();
            cancerStaticObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(cancerStaticObj.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
        }
    }
}
