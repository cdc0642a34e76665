/*
 * Plays the game's sound effects and a microphone recording from one object. Start gathers the
 * AudioSources already on the object, then adds one source for recordings and given clips and
 * another for clips chosen by ID, and only then publishes Instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    AudioSource[] audioArray;

    AudioSource recordAudioSource;

    AudioSource audioSource;

    AudioClip recordClip;
    [SerializeField]
    public AudioClip[] soundClipArray;

    int preAudioSourceIndex = -1;

    void Start()
    {
        // Must run before AddComponent so that audioArray holds only the preset sources; indices 0
        // to 5 are used below.
        audioArray = GetComponents<AudioSource>();

        recordAudioSource = gameObject.AddComponent<AudioSource>();
        recordAudioSource.rolloffMode = AudioRolloffMode.Linear;

        audioSource = gameObject.AddComponent<AudioSource>();
        audioSource.rolloffMode = AudioRolloffMode.Linear;

        Instance = this;
    }

    public void PlayPickAudio()
    {
        // Integer Range yields 0 to 3, and rerolling stops the same pick sound from playing twice
        // in a row.
        int index = UnityEngine.Random.Range(0, 4);
        while (index == preAudioSourceIndex)
        {
            index = UnityEngine.Random.Range(0, 4);
        }
        preAudioSourceIndex = index;
        audioArray[index].Play();
    }

    public void PlayLionAudio()
    {
        audioArray[5].Play();
    }

    public void PlayAppearAudio()
    {
        audioArray[4].Play();
    }

    public void BeginRecordAudioClip()
    {
        string[] names = Microphone.devices;
        if (names.Length == 0)
        {
            Debug.LogError("Microphone.devices is null");
        }

        foreach (string name in Microphone.devices)
        {
            Debug.Log("device name = " + name);
        }

        if (names.Length == 0)
        {
            Debug.LogError("no mic device");
        }

        // Default device, no looping, up to 10 seconds at 8000 Hz; this still runs after the
        // no-device logs.
        recordClip = Microphone.Start(null, false, 10, 8000);
    }

    public void StopRecordAudioClip()
    {
        Microphone.End(null);
    }

    public void PlayRecordAudioClip()
    {
        recordAudioSource.clip = recordClip;
        recordAudioSource.Play();
    }

    public void PlayAudioClip(AudioClip clip)
    {
        // Shares the recording's source, so it replaces any recording being played.
        recordAudioSource.clip = clip;
        recordAudioSource.Play();
    }

    public void PlaySoundWithID(int id)
    {
        audioSource.clip = soundClipArray[id];
        audioSource.Play();
    }
	
    void Update()
    {
    }
}
