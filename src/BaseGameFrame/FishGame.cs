/*
 * Plays the whale finish sequence for this frame: the whale fades in by hand and jumps, with a
 * splash effect placed at two fixed local positions. The whale is then hidden and the
 * constellation image fades in. Start caches the children by name and Init hides the whale and
 * splash; the static image is hidden separately.
 */
using UnityEngine;
using System.Collections;

namespace BaseGameFrame
{
    public class FishGame : BaseGameFrame
    {
        private GameObject whaleObj;
        private Animation whaleAnim;
        private Renderer whaleRenderer;
        private GameObject seaSpotObj;

        private GameObject starImageObj;

        protected override void Start()
        {
            base.Start();
            whaleObj = transform.Find("whale_star").gameObject;
            whaleAnim = whaleObj.GetComponent<Animation>();
            whaleRenderer = whaleObj.transform.Find("polySurface1").GetComponentInChildren<Renderer>();
            seaSpotObj = transform.Find("sea_spot").gameObject;
            starImageObj = transform.Find("constellation_jingyu_001").gameObject;
            starImageObj.SetActive(false);
            Init();
        }

        void Update()
        {

        }

        void Init()
        {
            whaleObj.SetActive(false);
            seaSpotObj.SetActive(false);
        }

        public override void Finish()
        {
            base.Finish();
            StartCoroutine(FinishEffect());
        }

        IEnumerator FinishEffect()
        {
            whaleObj.SetActive(true);
            Material[] materials = whaleRenderer.materials;
            int length = materials.Length;
            whaleAnim.Stop();
            SoundManager.Instance.PlayAppearAudio();
            for (int index = 0; index < length; index++)
            {
                materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, 0);
            }
            // Only the first material's alpha is tested, and each step adds deltaTime, so the fade
            // takes about one second whatever the frame rate.
            while (materials[0].color.a < 1)
            {
                for (int index = 0; index < length; index++)
                {
                    materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, materials[index].color.a + Time.deltaTime);
                }
                yield return null;
            }
            whaleAnim.CrossFade("jump_ready", 0.3f);
            yield return new WaitForSeconds(2);
            SoundManager.Instance.PlaySoundWithID(0);
            whaleAnim.CrossFade("jump", 0.3f);
            // The same splash object is reused: it is shown here for 4 seconds, hidden for 2.2,
            // then moved and shown again.
            seaSpotObj.transform.localPosition = new Vector3(-236, -700, 1088);
            seaSpotObj.SetActive(true);
            yield return new WaitForSeconds(4);
            seaSpotObj.SetActive(false);
            yield return new WaitForSeconds(2.2f);
            seaSpotObj.transform.localPosition = new Vector3(744, -215, 158);
            seaSpotObj.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            SoundManager.Instance.PlaySoundWithID(0);
            yield return new WaitForSeconds(3.5f);
            seaSpotObj.SetActive(false);
            // The whale and splash are switched off before the image appears, and the 5-second
            // fade is awaited, so the coroutine ends only when the image is fully opaque.
            whaleObj.SetActive(false);
            starImageObj.SetActive(true);
            HideAllStar();
            SoundManager.Instance.PlayAppearAudio();
            yield return StartCoroutine(AlphaChangeEffectCoroutine(starImageObj.GetComponent<Renderer>(), 0, 1, 5, null));
        }
    }
}
