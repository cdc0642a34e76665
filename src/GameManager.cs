/*
 * Tracks the registered frames, which one is current and how many have finished. A cover hit from
 * CheckObj activates a star in the current frame and rebuilds the triangle, moving on once the
 * frame is full. When every frame is finished it turns off the triangle and ball interaction and
 * enables camera input. RestartGame rebuilds every frame from its template and then starts again
 * from frame 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BaseGameFrame;

public class GameManager : MonoBehaviour
{
    public List<BaseGameFrame.BaseGameFrame> baseGameFrameList;
    public static GameManager Instance = null;
    public int curFinishCount;
    public int curFrameIndex;

    void Start()
    {
        // Instance is set in Start, so it is null for code that reads it before this runs.
        Instance = this;
        curFrameIndex = 0;
    }

    public void FinishOneGame()
    {
        curFinishCount++;
        // Each frame's Finish calls this once; when the count equals the number of registered
        // frames, the restart option is shown.
        if (curFinishCount == baseGameFrameList.Count)
        {
            ShowRestart();
        }
    }

    void ShowRestart()
    {
        StartGame.Instance.ShowRestart();
    }

    void Update()
    {
    }

    public void RestartGame()
    {
        curFinishCount = 0;
        List<BaseGameFrame.BaseGameFrame> list = new List<BaseGameFrame.BaseGameFrame>();
        // The list is copied and cleared because each Restart destroys its frame, and the new
        // copies add themselves back to baseGameFrameList in their Start.
        list.AddRange(baseGameFrameList);
        baseGameFrameList.Clear();
        for (int index = 0; index < list.Count; index++)
        {
            list[index].Restart();
        }
        LineRenderLogic.Instance.Restart();
        CheckObj.restart = false;
        StartCoroutine(ShowMainTriangleInSeconds());
    }

    IEnumerator ShowMainTriangleInSeconds()
    {
        // Two frames pass so the new copies have run Start and registered before index 0 is used.
        yield return null;
        yield return null;
        curFrameIndex = 0;
        ShowMainCamTriangle();
        CheckObj.Instance.gameObject.SetActive(true);
        CheckObj.Instance.ResetLineRendererList();
        HideOtherStarFrame();
        CameraMiddleInputManager.Instance.SetEnable(false);
    }

    public void CheckCover()
    {
        List<Vector3> checkPosList = new List<Vector3>();
        for (int index = 0; index < CheckObj.Instance.objList.Count; index++)
        {
            checkPosList.Add(CheckObj.Instance.objList[index].transform.position);
        }
        CheckCover(checkPosList);
    }

    public void CheckCover(List<Vector3> checkPosList)
    {
        int index = 0;
        for (; index < baseGameFrameList.Count; index++)
        {
            // The search stops at the first frame that counts as covered, so one check starts at
            // most one activation.
            if (GameUtility.CheckHasCover(baseGameFrameList[index], checkPosList, 0.01f))
            {
                StartCoroutine(ActiveStarAndResetCamTriangle());
                break;
            }
        }
    }

    IEnumerator ActiveStarAndResetCamTriangle()
    {
        ActiveFrameStar();
        Instance.ShowMainCamTriangle();
        if (CheckObj.restart != true)
            BallFunction.enable = false;
        yield return null;
        // The line rebuild waits one frame and is skipped when ShowMainCamTriangle has just ended
        // the game.
        if (CheckObj.restart != true)
            CheckObj.Instance.ResetLineRendererList();
    }

    public void ActiveFrameStar()
    {
        baseGameFrameList[curFrameIndex].randomCreate.ActiveCurrentObj();
    }

    public void HideAllStarFrame()
    {
        for (int index = 0; index < baseGameFrameList.Count; index++)
        {
            baseGameFrameList[index].gameObject.SetActive(false);
        }
    }

    public void HideOtherStarFrame()
    {
        for (int index = 0; index < baseGameFrameList.Count; index++)
        {
            if (index != curFrameIndex)
            {
                baseGameFrameList[index].gameObject.SetActive(false);
            }
            else
            {
                baseGameFrameList[index].gameObject.SetActive(true);
            }
        }
    }

    public void ShowMainCamTriangle()
    {
        if (curFinishCount != baseGameFrameList.Count)
        {
            // When the current frame's balls are all active it advances to the next frame; the
            // indexing relies on a next frame existing while curFinishCount is below the list
            // size.
            if (baseGameFrameList[curFrameIndex].IsAllFinish())
            {
                curFrameIndex++;
                baseGameFrameList[curFrameIndex].gameObject.SetActive(true);
                baseGameFrameList[curFrameIndex].randomCreate.CreateMainCamTriangle();
            }
            else
            {
                baseGameFrameList[curFrameIndex].randomCreate.CreateMainCamTriangle();
            }
        }
        else
        {
            CheckObj.Instance.gameObject.SetActive(false);
            CheckObj.restart = true;
            CameraMiddleInputManager.Instance.SetEnable(true);
            BallFunction.enable = false;
        }
    }
}
