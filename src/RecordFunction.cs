/*
 * Grows the object and starts microphone recording while the pointer rests on it; on exit it
 * shrinks, stops recording and plays the clip back.
 */
using UnityEngine;

public class RecordFunction : MonoBehaviour
{

    void OnPointerEnter()
    {
        transform.localScale = new Vector3(4, 4, 4);
        SoundManager.Instance.BeginRecordAudioClip();
    }

    void OnPointerExit()
    {
        transform.localScale = new Vector3(3, 3, 3);
        SoundManager.Instance.StopRecordAudioClip();
        SoundManager.Instance.PlayRecordAudioClip();
    }

    void Update()
    {

    }
}
