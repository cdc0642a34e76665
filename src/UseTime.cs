/*
 * Destroys the main camera at start unless the local date falls in one fixed year and one of two
 * months.
 */
using UnityEngine;
using System;

public class UseTime : MonoBehaviour {

    void Start()
    {
        DateTime d = DateTime.Now;
        if (d.Year != 2016)
            Destroy(Camera.main);

        if (d.Month != 8 && d.Month != 9)
            Destroy(Camera.main);
    }
	
    void Update()
    {

    }
}
