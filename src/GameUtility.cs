/*
 * Static helpers that compare point sets by where they appear on screen. Each point is projected
 * through the main camera to viewport coordinates and its depth is dropped. Two points overlap
 * when their 2D viewport distance is within the given distance.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameUtility : MonoBehaviour {

	/// <summary>
	/// 检查needCheckList列表下所有元素在checkList列表下是否都有元素在指定的distance范围内,返回true时表明有相同元素
	/// </summary>
	/// <returns><c>true</c>, if has cover was checked, <c>false</c> otherwise.</returns>
	/// <param name="needCheckList">Need check list.</param>
	/// <param name="checkList">Check list.</param>
	/// <param name="distance">Distance.</param>
	public static bool CheckHasCover(List<Vector3> needCheckList,List<Vector3> checkList,float distance)
	{
		// Returns true only if every point in checkList has some point of needCheckList within
		// distance. An empty checkList gives true, and an empty needCheckList with a non-empty
		// checkList gives false.
		var camera = Camera.main;
		int j;
		for(j=0;j<checkList.Count;j++)
		{
			int i;
			for(i=0;i<needCheckList.Count;i++)
			{
				Vector3 vec1 = camera.WorldToViewportPoint (needCheckList [i]);
				Vector3 vec2 = camera.WorldToViewportPoint (checkList [j]);
				Vector2 pos1 = new Vector2 (vec1.x, vec1.y);
				Vector2 pos2 = new Vector2 (vec2.x, vec2.y);
				if(Vector2.Distance(pos1,pos2)<=distance)
				{
					break;
				}
			}
			// No match was found for checkList[j], so the outer loop stops early; j then stays
			// below the count and the result is false.
			if(i==needCheckList.Count)
			{
				break;
			}
		}
		if(j==checkList.Count)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// 检查列表位置是否相同
	/// </summary>
	/// <returns><c>true</c>, if has cover was checked, <c>false</c> otherwise.</returns>
	/// <param name="gameFrame">Game frame.</param>
	/// <param name="checkList">Check list.</param>
	/// <param name="distance">Distance.</param>
	public static bool CheckHasCover(BaseGameFrame.BaseGameFrame gameFrame,List<Vector3> checkList,float distance)
	{
		var camera = Camera.main;
		// Holds one matching ball per matched check point; the same ball may be added for several
		// check points, so this counts matched points, not distinct balls.
		List<BallFunction> posList = new List<BallFunction> ();
		for(int j=0;j<checkList.Count;j++)
		{
			int i;
			for(i=0;i<gameFrame.ballFunctionList.Count;i++)
			{
				Vector3 vec1 = camera.WorldToViewportPoint (gameFrame.ballFunctionList [i].transform.position);
				Vector3 vec2 = camera.WorldToViewportPoint (checkList [j]);
				Vector2 pos1 = new Vector2 (vec1.x, vec1.y);
				Vector2 pos2 = new Vector2 (vec2.x, vec2.y);
				if(Vector2.Distance(pos1,pos2)<=distance)
				{
					posList.Add (gameFrame.ballFunctionList[i]);
					break;
				}
			}
			if(i==gameFrame.ballFunctionList.Count)
			{
				break;
			}
		}
		// Succeeds when every check point found a ball; the outer loop stops at the first
		// unmatched point, so any miss leaves the count short.
		if(posList.Count==checkList.Count)
		{
			return true;
		}
		return false;
	}
}
