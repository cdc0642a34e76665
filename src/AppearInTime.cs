using UnityEngine;

/// <summary>
/// Fades its object in: Init sets the renderer's alpha to 0, then Update raises it to 1 over time
/// seconds.
/// </summary>
public class AppearInTime : MonoBehaviour
{
    public float time = 3.0f;

    private float timeCount;

    public void Init()
    {
        timeCount = 0;
        SetAlpha(0);
    }

    void Update()
    {
        if (timeCount < time)
        {
            timeCount += Time.deltaTime;
            SetAlpha(Mathf.Lerp(0, 1, timeCount / time));
        }
    }

    void SetAlpha(float alpha)
    {
        Material material = GetComponent<Renderer>().material;
        material.color = new Vector4(material.color.r, material.color.g, material.color.b, alpha);
    }
}
