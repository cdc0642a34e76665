using UnityEngine;

/// <summary>
/// Gaze input from the middle of the main camera: while enabled, the object under the middle of the
/// view gets OnPointerEnter, and OnPointerExit once the view leaves it.
/// </summary>
public class CameraMiddleInputManager : MonoBehaviour
{
    public static CameraMiddleInputManager Instance = null;

    private bool isEnable;

    private GameObject curObj;

    void Awake()
    {
        Instance = this;
    }

    public void SetEnable(bool enable)
    {
        isEnable = enable;
        if (!enable)
        {
            SetCurObj(null);
        }
    }

    void Update()
    {
        if (isEnable)
        {
            RaycastHit hit;
            Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));
            SetCurObj(Physics.Raycast(ray, out hit) ? hit.collider.gameObject : null);
        }
    }

    void SetCurObj(GameObject obj)
    {
        if (obj == curObj)
        {
            return;
        }
        if (curObj != null)
        {
            curObj.SendMessage("OnPointerExit");
        }
        curObj = obj;
        if (curObj != null)
        {
            curObj.SendMessage("OnPointerEnter");
        }
    }
}
