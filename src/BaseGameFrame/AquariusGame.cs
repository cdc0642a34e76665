/*
 * Plays the Aquarius finishing sequence once every ball of the frame is active. The base Finish
 * reports to GameManager, then a coroutine fades in the animated model, plays its clip, hides the
 * stars and lines, fades the model out and fades in the static image. Both objects are assigned in
 * the inspector and hidden at Start, after the base has registered and cloned the frame.
 */
using UnityEngine;
using System.Collections;

namespace BaseGameFrame
{
    public class AquariusGame : BaseGameFrame
    {
        public GameObject aquariusMoveObj;
        public GameObject aquariusStaticObj;
        private Animator aquariusAnim;

        protected override void Start()
        {
            base.Start();
            aquariusMoveObj.SetActive(false);
            aquariusStaticObj.SetActive(false);
            aquariusAnim = aquariusMoveObj.GetComponent<Animator>();
        }

        public override void Finish()
        {
            base.Finish();
            StartCoroutine(FinishEffect());
        }

        IEnumerator FinishEffect()
        {
            SoundManager.Instance.PlayAppearAudio();
            // Only the child named "polySurface71" is faded, so the model's other renderers keep
            // their alpha.
            Renderer rendererCom = aquariusMoveObj.transform.Find("polySurface71").GetComponent<Renderer>();
            aquariusMoveObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom, 0, 1, 3, null));
            yield return new WaitForSeconds(3);
            aquariusAnim.CrossFade("Take 001", 0.05f);
            yield return new WaitForSeconds(10);
            HideAllStar();
            yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom, 1, 0, 3, null));
            SoundManager.Instance.PlayAppearAudio();
            aquariusStaticObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(aquariusStaticObj.GetComponent<Renderer>(), 0, 1, 3, null));
        }

        void Update()
        {

        }
    }
}
