/*
 * Moves the object left in parent space at 200 units per second.
 */
using UnityEngine;

public class MoveForward : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        transform.localPosition += Time.deltaTime * 200 * Vector3.left;
    }
}
