using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One star. It registers itself with the picture above it, and links to the stars in
/// connectObjList when it is activated.
/// </summary>
public class BallFunction : MonoBehaviour
{
    // Covers are checked only while this is on.
    public static bool enable;

    public List<GameObject> connectObjList;

    private BaseGameFrame.BaseGameFrame gameFrame;

    void Start()
    {
        // The marks and start copies under CheckObj have no picture above them.
        gameFrame = GetComponentInParent<BaseGameFrame.BaseGameFrame>();
        if (gameFrame != null)
        {
            gameFrame.ballFunctionList.Add(this);
        }
    }

    public void ActiveStar()
    {
        for (int index = 0; index < connectObjList.Count; index++)
        {
            LineRenderLogic.Instance.AddLine(transform.position, connectObjList[index].transform.position, gameFrame);
        }
        gameFrame.AddCurActiveCount();
    }
}
