/*
 * Plays interface sounds through one AudioSource that persists across scenes, picked by index into
 * soundParam. Awake keeps the first instance and destroys later copies. The static Play finds that
 * instance when needed and forwards the index.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MUI_Sound : MonoBehaviour
{
    [System.Serializable]
    public class SoundParameters
    {
        public AudioClip clip;
        public float volume;
        public float pitch;
    }

    public SoundParameters[] soundParam;

    private AudioSource audios;

    static MUI_Sound instance;
    int clipToPlay = -1;

    void Awake()
    {
        audios = GetComponent<AudioSource>();

        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    // use it only if we need instance, otherwise use static functions
    static void FindInstance()
    {
        if (instance)
            return;
        Object[] sounds = FindObjectsOfType(typeof(MUI_Sound));

        if (sounds.Length > 0)
        {
            instance = sounds[0] as MUI_Sound;
            instance.audios = instance.GetComponent<AudioSource>();
        }
    }

    public static void Play(int clipIndex)
    {
        // Below 0.1 the interface volume counts as muted, and no instance lookup happens.
        if (MUI_data.GetFloat(eSlider.volumeInterface) < 0.1f)
            return;

        FindInstance();

        if (!instance)
            return;

        instance.clipToPlay = clipIndex;
        instance.Play();
    }

    void Play()
    {
        // An index outside soundParam is ignored rather than thrown.
        if (clipToPlay < 0 || clipToPlay >= soundParam.Length)
            return;

        audios.clip = soundParam[clipToPlay].clip;
        // Clip volume is scaled by the interface volume, so 0.8 × 0.5 gives 0.4.
        audios.volume = soundParam[clipToPlay].volume * MUI_data.GetFloat(eSlider.volumeInterface);
        audios.pitch = soundParam[clipToPlay].pitch;
        // Setting the clip on the single shared source replaces any sound that is still playing.
        audios.Play();
    }
}
