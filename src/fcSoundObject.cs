/*
 * Plays its clip as a 3D sound from this object through fcSoundManager, _start_time seconds after
 * Start.
 */
using UnityEngine;

public class fcSoundObject : MonoBehaviour
{
    public AudioClip _clip;
    public float _start_time;
    public float _volume = 1.0f;
    void Start()
    {
        Invoke("PlaySound", _start_time);
    }

    void PlaySound()
    {
        fcSoundManager.Instance.PlaySound3D(this.gameObject, _clip, _volume);
    }
}
