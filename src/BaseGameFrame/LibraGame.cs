/*
 * Plays the Libra finish sequence: after the base reports completion, one child renderer of the
 * moving model fades in over 3 seconds, holds for 3 and fades out over 3. The stars and lines are
 * then hidden while the static image fades in over 3 seconds. The moving model stays active at
 * zero alpha afterwards.
 */
using UnityEngine;
using System.Collections;

namespace BaseGameFrame
{
    public class LibraGame : BaseGameFrame
    {
        public GameObject libraMoveObj;
        public GameObject libraStaticObj;

        protected override void Start()
        {
            base.Start();
            libraMoveObj.SetActive(false);
            libraStaticObj.SetActive(false);
        }

        public override void Finish()
        {
            base.Finish();
            StartCoroutine(FinishEffect());
        }

        IEnumerator FinishEffect()
        {
            SoundManager.Instance.PlayAppearAudio();
            Renderer rendererCom = libraMoveObj.transform.Find("polySurface200").GetComponent<Renderer>();
            libraMoveObj.SetActive(true);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom, 0, 1, 3, null));
            yield return new WaitForSeconds(3);
            yield return StartCoroutine(AlphaChangeEffectCoroutine(rendererCom, 1, 0, 3, null));
            SoundManager.Instance.PlayAppearAudio();
            libraStaticObj.SetActive(true);
            HideAllStar();
            yield return StartCoroutine(AlphaChangeEffectCoroutine(libraStaticObj.GetComponent<Renderer>(), 0, 1, 3, null));
        }
    }
}
