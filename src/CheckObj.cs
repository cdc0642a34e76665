/*
 * Holds the balls of the player's triangle and the lines joining them, and polls on a timer. While
 * ball interaction is enabled it asks GameManager to test the triangle against the frames;
 * otherwise it tests it against the start frame. ResetLineRendererList rebuilds the closed loop of
 * lines and fades them in through the current frame, turning interaction back on once the closing
 * line has faded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using BaseGameFrame;

public class CheckObj : MonoBehaviour
{
    public List<GameObject> objList;

	public List<LineRenderGradient> lineRendererList;

	private MeshRenderer renderer;

	private MeshFilter filter;

	public static CheckObj Instance = null;

	private Vector3 preWorldPos;

	private float checkTime = 0.05f;

	private float timeCount;

	public static bool restart = false;

	void Awake()
	{
		Instance = this;
	}

    IEnumerator Start()
    {
		yield return new WaitForEndOfFrame();
		Instance = this;
		preWorldPos = transform.position;
		UpdateAllRenderLinePos();
		renderer = GetComponent<MeshRenderer> ();
		filter = GetComponent<MeshFilter> ();
    }

	public void ResetLineRendererList()
	{
		foreach (Transform child in this.transform) {
			if(child.gameObject.name.Contains("LineRenderObj"))
				Destroy(child.gameObject);
		}
		lineRendererList = new List<LineRenderGradient>();
		int index = 0;
		// The first loop draws the edges from each ball to the next; the second handles only the
		// last ball, joining it back to the first. With 3 balls, 0-1 and 1-2 are made here and 2-0
		// below.
		for(; index < objList.Count - 1; index++)
		{
			LineRenderGradient obj = LineRenderLogic.Instance.CreateLineObj(objList[index].transform.position, objList[index + 1 == objList.Count ? 0 : index + 1].transform.position);
			obj.gameObject.transform.parent = this.transform;
			obj.lineRender.useWorldSpace = false;
			lineRendererList.Add(obj);
			if(GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].gameObject.activeInHierarchy)
				GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].AlphaChangeEffect(obj.lineRender.GetComponent<Renderer>(), 0, 1, 2, null);
		}
		for(; index < objList.Count; index++)
		{
			LineRenderGradient obj = LineRenderLogic.Instance.CreateLineObj(objList[index].transform.position, objList[index + 1 == objList.Count ? 0 : index + 1].transform.position);
			obj.gameObject.transform.parent = this.transform;
			obj.lineRender.useWorldSpace = false;
			lineRendererList.Add(obj);
			if(GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].gameObject.activeInHierarchy)
				GameManager.Instance.baseGameFrameList[GameManager.Instance.curFrameIndex].AlphaChangeEffect(obj.lineRender.GetComponent<Renderer>(), 0, 1, 2, delegate() {
						BallFunction.enable = true;
				});
		}
	}
	
	private void UpdateAllRenderLinePos()
	{
		for(int index = 0; index < lineRendererList.Count; index++)
		{
			// The last line wraps to the first ball, keeping the loop closed.
			lineRendererList[index].SetPoint(objList[index].transform.position, objList[index == lineRendererList.Count - 1 ? 0 : index + 1].transform.position, false);
		}
	}

	public void ClearMainCamTriangle()
	{
		foreach (Transform child in CheckObj.Instance.transform) {
			GameObject.Destroy(child.gameObject);		
		}
	}

	public void CheckStart()
	{
		List<Vector3> checkGameList = new List<Vector3>();
		for(int index = 0; index < objList.Count; index++)
		{
			checkGameList.Add(objList[index].transform.position);
		}
		for(int index = 0; index < objList.Count; index++)
		{
			if(GameUtility.CheckHasCover(StartGame.Instance.startGameFrame, checkGameList, 0.01f))
			{
				BallFunction.enable = true;
				StartGame.Instance.CheckOverStart();
				break;
			}
		}
	}

    void Update()
    {
		// timeCount is reset only on the cover-check branch, so once the interval has first
		// passed, CheckStart runs on every frame while interaction is off.
		if(timeCount >= checkTime)
		{
			if(BallFunction.enable)
			{
				GameManager.Instance.CheckCover();
				timeCount = 0;
			}
			else if(!restart)
			{
				CheckStart();
			}
		}
        timeCount += Time.deltaTime;
    }
}
