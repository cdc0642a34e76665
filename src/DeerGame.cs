/*
 * Plays the deer finish sequence: a star explosion and the moving deer appear, and the deer fades
 * in by hand and idles. It then runs for 25 seconds with a rotation script enabled, fades out, and
 * the static deer appears after its AppearInTime reset. The last step activates the Restart
 * object.
 */
using System.Collections;
using Game;
using BaseGameFrame;
using UnityEngine;

public class DeerGame : BaseGameFrame.BaseGameFrame
{
    private GameObject lu_static;
    private GameObject lu_move;
    private GameObject starExplode;
    private Animation lu_moveAni;

    protected override void Start()
    {
        base.Start();
        lu_static = transform.Find("lu_static").gameObject;
        lu_move = transform.Find("lu_move").gameObject;
        lu_moveAni = lu_move.transform.Find("lu_star").GetComponent<Animation>();
        starExplode = transform.Find("star_explode").gameObject;
        lu_static.SetActive(false);
        lu_move.SetActive(false);
        starExplode.SetActive(false);
    }

    void Update()
    {

    }

    void Init()
    {
        lu_static.SetActive(false);
        lu_move.SetActive(false);
        starExplode.SetActive(false);
    }

    public override void Finish()
    {
        base.Finish();
        StartCoroutine(DeerFinish());
    }

    IEnumerator DeerFinish()
    {
        starExplode.SetActive(true);
        lu_move.SetActive(true);
        Renderer rendererComponent = lu_move.GetComponentInChildren<Renderer>();
        // These are this renderer's own material instances; alpha is stepped by deltaTime each
        // frame, so each fade lasts about one second, and only the first material is tested to
        // stop.
        Material[] materials = rendererComponent.materials;
        int length = materials.Length;
        lu_moveAni.Stop();
        SoundManager.Instance.PlayAppearAudio();
        for (int index = 0; index < length; index++)
        {
            materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, 0);
        }
        while (materials[0].color.a < 1)
        {
            for (int index = 0; index < length; index++)
            {
                materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, materials[index].color.a + Time.deltaTime);
            }
            yield return null;
        }
        lu_moveAni.Play("idle");
        yield return new WaitForSeconds(1);
        starExplode.SetActive(false);
        yield return new WaitForSeconds(2);
        lu_moveAni.CrossFade("run", 0.3f);
        (lu_move.GetComponent("SM_rotateThis") as MonoBehaviour).enabled = true;
        yield return new WaitForSeconds(25);
        while (materials[0].color.a > 0)
        {
            for (int index = 0; index < length; index++)
            {
                materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, materials[index].color.a - Time.deltaTime);
            }
            yield return null;
        }
        lu_move.SetActive(false);
        SoundManager.Instance.PlayAppearAudio();
        starExplode.SetActive(true);
        HideAllStar();
        // Init on AppearInTime is called while the object is still inactive, and only then is it
        // shown.
        lu_static.GetComponent<AppearInTime>().Init();
        lu_static.SetActive(true);
        yield return new WaitForSeconds(2);
        starExplode.SetActive(false);
        // The Restart object appears two seconds after the static deer; GameManager.FinishOneGame
        // was already called through base.Finish before this coroutine began.
        Game.Restart.Instance.gameObject.SetActive(true);
    }
}
