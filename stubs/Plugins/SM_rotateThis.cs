// Stand-in for SM_rotateThis, an effect asset's script: while enabled, it turns its object about its
// own y axis at a set speed.
using UnityEngine;

public class SM_rotateThis : MonoBehaviour
{
    /// <summary>Degrees per second.</summary>
    public float rotationSpeed = 90f;

    void Update()
    {
        transform.localRotation = transform.localRotation * Quaternion.Euler(0, rotationSpeed * Time.deltaTime, 0);
    }
}
