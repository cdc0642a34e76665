/*
 * Draws a two-point line, either at once or growing from its start point toward its end over about
 * one second.
 */
using UnityEngine;

public class LineRenderGradient : MonoBehaviour {
	public LineRenderer lineRender;
	public Vector3 beginPos;
	public Vector3 endPos;
	public Vector3 interPolatingPos;
	public int time;
	private bool playGradient;
	// Use this for initialization
	void Start () {
		lineRender = GetComponent<LineRenderer> ();
	}

	public void SetPoint(Vector3 pos1,Vector3 pos2,bool playGradient)
	{
		if (lineRender == null) 
		{
			lineRender= GetComponent<LineRenderer> ();
		}
		beginPos = pos1;
		endPos = pos2;
		interPolatingPos = beginPos;
		// With time fixed at 1, Update advances the moving end by the whole segment times
		// deltaTime, so the growth takes about one second.
		time = 1;
		lineRender.SetVertexCount (2);
		if(playGradient)
		{
			lineRender.SetPosition (0, pos1);
			lineRender.SetPosition (1, pos1);
			this.playGradient = true;
		}
		else
		{
			lineRender.SetPosition (0, pos1);
			lineRender.SetPosition (1, pos2);
			this.playGradient = false;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if(playGradient)
		{
			Vector3 dir = (endPos - beginPos) / time*Time.deltaTime;
			interPolatingPos+= dir;
			// Growth stops once the moving end has travelled at least the segment length; the
			// position is still set after this check, so it can pass the end by up to one frame's
			// step.
			if(Vector3.Distance(interPolatingPos,beginPos)>=Vector3.Distance(beginPos,endPos))
			{
				playGradient = false;
			}
			lineRender.SetPosition (1, interPolatingPos);
		}
	}
}
