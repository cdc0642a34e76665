/*
 * Drives the Aries finish sequence: after the base reports completion, two animated models fade in
 * while moving forward, switch to idle, play a sound and fade out, and the static image fades in
 * in their place. The fades here are started without yield return, so they run alongside the
 * movement and waits instead of blocking them. Start looks up every child by name, so a renamed
 * child makes Find return null and Start throws.
 */
using UnityEngine;
using System.Collections;

namespace BaseGameFrame
{
    public class AriesGame : BaseGameFrame
    {
        private Animation ariesAnim1;
        private Animation ariesAnim2;

        private GameObject ariesStatic;

        protected override void Start()
        {
            base.Start();
            ariesAnim1 = transform.Find("Aries_ami1").GetComponent<Animation>();
            ariesAnim2 = transform.Find("Aries_ami2").GetComponent<Animation>();
            ariesStatic = transform.Find("constellation_taurus_001").gameObject;
            ariesStatic.SetActive(false);
            ariesAnim1.gameObject.SetActive(false);
            ariesAnim2.gameObject.SetActive(false);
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
            ariesAnim1.gameObject.SetActive(true);
            ariesAnim2.gameObject.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim1.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
            StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim2.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
            float timeCount = 0;
            // Each frame moves both models along their own forward axis at 200 units per second;
            // after 2.2 seconds that is about 440 units, overshooting by at most one frame's step.
            while (timeCount < 2.2f)
            {
                ariesAnim1.transform.Translate(Vector3.forward * Time.deltaTime * 200);
                ariesAnim2.transform.Translate(Vector3.forward * Time.deltaTime * 200);
                timeCount += Time.deltaTime;
                yield return null;
            }
            ariesAnim1.CrossFade("idle");
            ariesAnim2.CrossFade("idle");
            yield return new WaitForSeconds(1.4f);
            SoundManager.Instance.PlaySoundWithID(2);
            yield return new WaitForSeconds(0.6f);
            // These fade-outs take 1 second, matching the wait below, so the static image appears
            // just as they end.
            StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim1.GetComponentInChildren<Renderer>(), 1, 0, 1, null));
            StartCoroutine(AlphaChangeEffectCoroutine(ariesAnim2.GetComponentInChildren<Renderer>(), 1, 0, 1, null));
            yield return new WaitForSeconds(1);
            SoundManager.Instance.PlayAppearAudio();
            HideAllStar();
            ariesStatic.SetActive(true);
            StartCoroutine(AlphaChangeEffectCoroutine(ariesStatic.GetComponentInChildren<Renderer>(), 0, 1, 1, null));
            yield return new WaitForSeconds(1);
        }
    }
}
