/*
 * Scatters eight stars at random in the view camera's viewport, links them into a chain, and
 * projects chosen stars into the main camera's view as a three-star puzzle. Start creates the
 * stars, orders them by walking from star 0 to each next star chosen by a cross-product test, and
 * writes that chain into each star's BallFunction. CreateMainCamTriangle then picks an unfinished
 * chain position, its successor and a random decoy, and places three copies under CheckObj.
 * ActiveCurrentObj later marks that position done. hasActiveList and currentActiveObjIndex hold
 * chain positions, which go through orderStarIndexList to reach starObjList and starPosList, both
 * kept in star order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RandomCreate : MonoBehaviour
{

    private Camera viewCam;

    private Camera mainCam;

    private GameObject proto;

    private Vector3 viewCamBeginEulerAngles;

    private Vector3 firstViewPos;

    /// <summary>
    /// Viewport positions of the stars, in the same order as starObjList.
    /// </summary>
    private List<Vector3> starPosList;

    /// <summary>
    /// Chain order: entry k is the star index at chain position k, starting with star 0 and holding
    /// each of the eight indices once.
    /// </summary>
    private List<int> orderStarIndexList;

    private List<GameObject> starObjList;

    /// <summary>
    /// Indexed by chain position, not star index; true once that position has been activated.
    /// </summary>
    private List<bool> hasActiveList;

    public BaseGameFrame.BaseGameFrame gameFrame;

    /// <summary>
    /// Chain position chosen by the latest CreateMainCamTriangle call; 0 until then.
    /// </summary>
    private int currentActiveObjIndex;

    public static RandomCreate Instance = null;

    IEnumerator Start()
    {
        Instance = this;
        // Resumes on the next frame, after Start has run on the objects already in the scene.
        yield return null;
        viewCam = GetComponentInChildren<Camera>();
        mainCam = Camera.main;
        proto = transform.Find("Proto").gameObject;

        gameFrame = GetComponent<BaseGameFrame.BaseGameFrame>();
        gameFrame.randomCreate = this;
        viewCamBeginEulerAngles = viewCam.transform.localEulerAngles;

        CreateRandomStars();
        SetStarObjOrder();
    }

    /// <summary>
    /// Returns x1*y2 - y1*x2, which is positive when vec2 turns counterclockwise from vec1 in the
    /// XY plane and is scaled by both lengths; (1,0) with (0,1) gives 1, and swapped gives -1.
    /// </summary>
    public float GetAngleInXY(Vector3 vec1, Vector3 vec2)
    {
        vec1.z = 0;
        vec2.z = 0;

        Vector3 crossVec = Vector3.Cross(vec1, vec2);
        return crossVec.z;
    }

    void CreateRandomStars()
    {
        starObjList = new List<GameObject>();
        starPosList = new List<Vector3>();
        hasActiveList = new List<bool>();
        // The lists must exist before CreateRandomStar, which reads starPosList and appends to
        // starObjList.
        for (int i = 0; i < 8; i++)
        {
            starPosList.Add(CreateRandomStar());
            hasActiveList.Add(false);
        }
        GetOrderedVectorList();
    }


    /// <summary>
    /// Builds the chain greedily. After star 0, each of the seven steps scans the unvisited stars
    /// and keeps the one furthest round in one turning direction as seen from the current star,
    /// which is the last entry.
    /// </summary>
    void GetOrderedVectorList()
    {
        orderStarIndexList = new List<int>();
        orderStarIndexList.Add(0);

        for (int j = 0; j < starPosList.Count - 1; j++)
        {
            int nextStarIndex = -1;
            for (int i = 0; i < starPosList.Count; i++)
            {
                // Linear search: orderIndex reaching Count means star i is not yet in the chain.
                int orderIndex = 0;
                while (orderIndex < orderStarIndexList.Count)
                {
                    if (i == orderStarIndexList[orderIndex])
                        break;
                    orderIndex++;
                }

                if (orderIndex != orderStarIndexList.Count)
                    continue;

                if (nextStarIndex == -1)
                {
                    nextStarIndex = i;
                }
                else
                {
                    // Negating both vectors leaves the cross product unchanged, so this is
                    // positive when the direction to i lies counterclockwise of the direction to
                    // the best candidate so far.
                    if (GetAngleInXY(starPosList[orderStarIndexList[j]] - starPosList[nextStarIndex], starPosList[orderStarIndexList[j]] - starPosList[i]) > 0)
                        nextStarIndex = i;
                }
            }
            orderStarIndexList.Add(nextStarIndex);
        }
    }

    void SetStarObjOrder()
    {
        // Each star's Sphere child points its first link at the next star; connectObjList must
        // already hold an element at index 0.
        for (int i = 0; i < orderStarIndexList.Count - 1; i++)
        {
            BallFunction ballFunction = starObjList[orderStarIndexList[i]].transform.Find("Sphere").GetComponent<BallFunction>();
            ballFunction.connectObjList[0] = starObjList[orderStarIndexList[i + 1]];
        }
        // The final star gets an empty list, ending the chain.
        starObjList[orderStarIndexList[orderStarIndexList.Count - 1]].transform.Find("Sphere").GetComponent<BallFunction>().connectObjList.Clear();
    }

    public void CreateMainCamTriangle()
    {
        if (gameFrame.IsAllFinish())
        {
            return;
        }
        List<int> notActiveIndexList = new List<int>();
        List<int> orderCandidateIndexList = new List<int>();
        for (int i = 0; i < hasActiveList.Count; i++)
        {
            if (!hasActiveList[i])
                notActiveIndexList.Add(i);
            orderCandidateIndexList.Add(i);
        }
        // Integer Random.Range excludes its upper bound. With entries {2,5,7}, Range(0,2) yields 2
        // or 5, and with a single entry Range(0,0) returns 0.
        int activeSphereOrderIndex = notActiveIndexList[UnityEngine.Random.Range(0, notActiveIndexList.Count - 1)];
        orderCandidateIndexList.Remove(activeSphereOrderIndex);
        orderCandidateIndexList.Remove(activeSphereOrderIndex + 1);
        int candidateOrderIndex = orderCandidateIndexList[UnityEngine.Random.Range(0, orderCandidateIndexList.Count - 1)];

        currentActiveObjIndex = activeSphereOrderIndex;
        // The three copies are created once and then only moved. Slot 0 is the active star, slot 1
        // its successor and slot 2 the decoy.
        if (CheckObj.Instance.objList.Count == 0)
        {
            CheckObj.Instance.objList = new List<GameObject>();
            CheckObj.Instance.objList.Add(CreateMainCamStarWithOrderStarIndex(activeSphereOrderIndex));
            CheckObj.Instance.objList.Add(CreateMainCamStarWithOrderStarIndex(activeSphereOrderIndex + 1));
            CheckObj.Instance.objList.Add(CreateMainCamStarWithOrderStarIndex(candidateOrderIndex));
        }
        else
        {
            CheckObj.Instance.objList[0].transform.position = GetMainCamStarWorldPosWithOrderStarIndex(activeSphereOrderIndex);
            CheckObj.Instance.objList[1].transform.position = GetMainCamStarWorldPosWithOrderStarIndex(activeSphereOrderIndex + 1);
            CheckObj.Instance.objList[2].transform.position = GetMainCamStarWorldPosWithOrderStarIndex(candidateOrderIndex);
        }
        // Tilts the view camera 10 to 20 degrees past its starting pitch and clears roll; the
        // mappings above have already run, so the tilt affects the next call.
        viewCam.transform.localEulerAngles = new Vector3(viewCamBeginEulerAngles.x + UnityEngine.Random.Range(10f, 20f), viewCamBeginEulerAngles.y, 0);
    }

    /// <summary>
    /// Relies on CreateMainCamTriangle having chosen currentActiveObjIndex.
    /// </summary>
    public void ActiveCurrentObj()
    {
        hasActiveList[currentActiveObjIndex] = true;
        starObjList[orderStarIndexList[currentActiveObjIndex]].transform.Find("Sphere").GetComponent<BallFunction>().ActiveStar();
    }

    private GameObject CreateMainCamStarWithOrderStarIndex(int index)
    {
        return CreateMainCamStar(starObjList[orderStarIndexList[index]].transform.position);
    }

    private Vector3 GetMainCamStarWorldPosWithOrderStarIndex(int index)
    {
        return GetMainCamStarWorldPos(starObjList[orderStarIndexList[index]].transform.position);
    }

    private GameObject CreateMainCamStar(Vector3 objWorldPos)
    {
        // WorldToViewportPoint keeps the depth from the view camera in z, and ViewportToWorldPoint
        // reuses it as distance from the main camera, so the copy keeps its screen-relative spot
        // and depth.
        Vector3 mainCamPos = mainCam.ViewportToWorldPoint(viewCam.WorldToViewportPoint(objWorldPos));
        GameObject newObj = GameObject.Instantiate(proto);
        newObj.SetActive(true);
        newObj.transform.parent = CheckObj.Instance.transform;
        newObj.transform.position = mainCamPos;
        return newObj;
    }

    private Vector3 GetMainCamStarWorldPos(Vector3 objWorldPos)
    {
        return mainCam.ViewportToWorldPoint(viewCam.WorldToViewportPoint(objWorldPos));
    }

    private Vector3 GetRandomPos()
    {
        float randomX = UnityEngine.Random.Range(0.4f, 0.7f);
        float randomY = UnityEngine.Random.Range(0.3f, 0.6f);
        return new Vector3(randomX, randomY, 1700);
    }

    private Vector3 CreateRandomStar()
    {
        bool noSameStar = false;
        Vector3 viewportPos = new Vector3(0, 0, 0);

        // Rejects positions within 0.05 of an earlier star. After 101 failed tries, the 102nd try
        // is accepted anyway, so the loop always ends.
        int count = 0;
        while (!noSameStar)
        {
            viewportPos = GetRandomPos();

            int index = 0;
            while (index < starPosList.Count)
            {
                if (Vector3.Distance(viewportPos, starPosList[index]) < 0.05)
                {
                    break;
                }
                index++;
            }

            if (index == starPosList.Count || count > 100)
                noSameStar = true;
            count++;
        }
        Vector3 worldPos = viewCam.ViewportToWorldPoint(viewportPos);
        GameObject newObj = GameObject.Instantiate(proto);
        newObj.SetActive(true);
        newObj.transform.parent = transform;
        newObj.transform.position = worldPos;
        starObjList.Add(newObj);
        // The object was already appended to starObjList, so returning the viewport position keeps
        // starPosList aligned with it.
        return viewportPos;
    }

    void Update()
    {

    }
}
