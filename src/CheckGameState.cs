/*
 * Lazily created singleton, not a MonoBehaviour, that counts activations and shows the deer
 * objects once the count reaches needActiveCount.
 */
using UnityEngine;

public class CheckGameState
{
    public int needActiveCount;
    public int curActiveCount;
    static CheckGameState instance = null;

    private GameObject luStatic;

    private GameObject luMove;

    CheckGameState()
    {
        needActiveCount = 0;
        curActiveCount = 0;
        // GameObject.Find only sees active objects, so both must be active in the scene when
        // Instance is first read; they are hidden right after.
        luStatic = GameObject.Find("lu_static");
        luStatic.SetActive(false);
        luMove = GameObject.Find("lu_move");
        luMove.SetActive(false);
    }

    public static CheckGameState Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CheckGameState();
            }
            return instance;
        }
    }

    public bool IsAllFinish()
    {
        return curActiveCount == needActiveCount;
    }

    public void AddCurActiveCount()
    {
        curActiveCount++;
        if (IsAllFinish())
        {
            Finish();
        }
    }

    void Finish()
    {
        // AppearInTime is reset before the object is shown.
        luStatic.transform.GetComponent<AppearInTime>().Init();
        luStatic.SetActive(true);
        luMove.SetActive(true);
    }
}
