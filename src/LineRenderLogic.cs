/*
 * Creates line objects by cloning a child named "LineRenderObj" and keeps the animated ones in a
 * list so that Restart can destroy them. Start must run before AddLine or CreateLineObj, because
 * it finds the prototype and creates the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class LineRenderLogic : MonoBehaviour {

	private LineRenderer render;

	public static LineRenderLogic Instance;
	public List<GameObject> lineRenderObjList;

	private GameObject proto;
	// Use this for initialization
	void Start () 
	{
		Instance = this;
		lineRenderObjList = new List<GameObject> ();
		proto = transform.Find ("LineRenderObj").gameObject;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Each added line animates its growth. With a frame, the line is parented under that frame and
	/// recorded in the frame's lineList as well as here.
	/// </summary>
	public void AddLine(Vector3 pos1,Vector3 pos2,BaseGameFrame.BaseGameFrame frame=null)
	{
		var temp = GameObject.Instantiate (proto);
		if(frame==null)
		{
			temp.transform.parent = transform;
		}
		else
		{
			temp.transform.parent = frame.transform;
			frame.lineList.Add (temp);
		}
		LineRenderGradient gradient = temp.GetComponent<LineRenderGradient> ();
		gradient.SetPoint (pos1, pos2,true);
		lineRenderObjList.Add (temp);
	}

	/// <summary>
	/// Returns a line that is drawn at once; it is not added to lineRenderObjList, so Restart does
	/// not destroy it.
	/// </summary>
	public LineRenderGradient CreateLineObj(Vector3 pos1,Vector3 pos2)
	{
		var temp = GameObject.Instantiate (proto);
		LineRenderGradient gradient = temp.GetComponent<LineRenderGradient> ();
		gradient.SetPoint (pos1, pos2,false);
		return gradient;
	}
	public void Restart()
	{
		for(int i=0;i<lineRenderObjList.Count;i++)
		{
			Destroy (lineRenderObjList [i]);
		}
		lineRenderObjList.Clear ();
	}
}
