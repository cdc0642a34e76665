/*
 * Base for each constellation frame: it registers with the GameManager on its parent, counts
 * activated balls, and on completion reports to GameManager so subclasses can run their finish
 * effect. At Start it keeps an inactive clone of itself as a template. Restart instantiates that
 * template, hands it the same template reference and destroys the current object, so later copies
 * register again without cloning again. The alpha coroutine is shared by the subclasses for fading
 * renderers in and out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace BaseGameFrame
{
    public class BaseGameFrame : MonoBehaviour
    {
        public List<BallFunction> ballFunctionList = new List<BallFunction>();

        public int curActiveCount;

        public List<GameObject> lineList = new List<GameObject>();

        private GameManager gameManager;

        private GameObject restartObj;

        public RandomCreate randomCreate;

        protected virtual void Start()
        {
            gameManager = transform.parent.GetComponent<GameManager>();
            if (gameManager != null)
            {
                gameManager.baseGameFrameList.Add(this);
                // restartObj is private and not serialized, so Instantiate does not copy it. Only
                // the first instance in the scene finds it null; copies made by Restart have it
                // set before activation and skip this block.
                if (restartObj == null)
                {
                    restartObj = GameObject.Instantiate(gameObject);
                    restartObj.transform.parent = transform.parent;
                    restartObj.transform.position = transform.position;
                    // The template's ball list is cleared so the copy does not start with the
                    // original's entries.
                    restartObj.GetComponent<BaseGameFrame>().ballFunctionList.Clear();
                    // Deactivating the template at once keeps its Start from running, so it
                    // neither registers nor clones itself.
                    restartObj.SetActive(false);
                }
            }
        }

        public virtual bool IsAllFinish()
        {
            // The frame counts as finished when the active count is one fewer than the list size:
            // with 4 entries, the third AddCurActiveCount call triggers Finish.
            return curActiveCount == ballFunctionList.Count - 1;
        }

        public virtual void AddCurActiveCount()
        {
            curActiveCount++;
            if (IsAllFinish())
            {
                Finish();
            }
        }

        public void HideAllStar()
        {
            for (int index = 0; index < ballFunctionList.Count; index++)
            {
                ballFunctionList[index].transform.parent.gameObject.SetActive(false);
            }
            for (int index = 0; index < lineList.Count; index++)
            {
                lineList[index].SetActive(false);
            }
        }

        public virtual void Finish()
        {
            GameManager.Instance.FinishOneGame();
        }

        public delegate void AlphaChangeEffectCallBack();
        public void AlphaChangeEffect(Renderer renderer, float beginAlpha, float endAlpha, float time, AlphaChangeEffectCallBack callBack = null)
        {
            StartCoroutine(AlphaChangeEffectCoroutine(renderer, beginAlpha, endAlpha, time, callBack));
        }

        public virtual void Restart()
        {
            GameObject restart = GameObject.Instantiate(restartObj);
            // This is set before SetActive so the copy's Start sees a template and does not clone
            // itself.
            restart.GetComponent<BaseGameFrame>().restartObj = this.restartObj;
            restart.transform.parent = transform.parent;
            restart.SetActive(true);
            restart.transform.position = transform.position;
            Destroy(gameObject);
        }

        protected IEnumerator AlphaChangeEffectCoroutine(Renderer renderer, float beginAlpha, float endAlpha, float time, AlphaChangeEffectCallBack callBack = null)
        {
            float curAlpha = beginAlpha;
            float curTime = 0;
            float args = curTime / time;
            Material[] materials = renderer.materials;
            int length = materials.Length;
            for (int index = 0; index < length; index++)
            {
                materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, curAlpha);
            }
            // An equal begin and end alpha takes the else branch, whose loop never runs, so the
            // callback fires at once.
            if (endAlpha - beginAlpha > 0)
            {
                while (curAlpha < endAlpha)
                {
                    curTime += Time.deltaTime;
                    args = curTime / time;
                    // Lerp clamps its factor to 1, so the loop ends on the first frame where
                    // curTime reaches time. With time 3 at 60 frames per second that is about 180
                    // frames; time 0 gives an infinite factor and ends after one frame.
                    curAlpha = Mathf.Lerp(beginAlpha, endAlpha, args);
                    for (int index = 0; index < length; index++)
                    {
                        materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, curAlpha);
                    }
                    yield return null;
                }
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                while (curAlpha > endAlpha)
                {
                    curTime += Time.deltaTime;
                    args = curTime / time;
                    curAlpha = Mathf.Lerp(beginAlpha, endAlpha, args);
                    for (int index = 0; index < length; index++)
                    {
                        materials[index].color = new Vector4(materials[index].color.r, materials[index].color.g, materials[index].color.b, curAlpha);
                    }
                    yield return null;
                }
                if (callBack != null)
                {
                    callBack();
                }
            }
        }
    }
}
