// Stand-in for the movie player plug-in's MediaPlayerCtrl component: plays nothing and reports the end a short time after Play.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    // Nothing is decoded, so no error is ever reported; the type is the one OnVideoError takes.
    public enum MEDIAPLAYER_ERROR
    {
        UNKNOWN,
    }

    enum State
    {
        Empty,
        Loaded,
        Playing,
        Paused,
        Stopped,
        Ended,
    }

    public delegate void VideoEnd();
    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

    // Seconds between Play and the reported end of the (unplayed) movie.
    public const float PlayTime = 1.0f;

    public GameObject[] m_TargetMaterial;
    public bool m_bAutoPlay = true;
    public bool m_bLoop;
    public VideoEnd OnEnd;
    public VideoError OnVideoError;

    string _fileName;
    State _state = State.Empty;
    float _played;

    public string FileName { get { return _fileName; } }
    public bool IsPlaying { get { return _state == State.Playing; } }

    public void Load(string fileName)
    {
        _fileName = fileName;
        _state = State.Loaded;
        _played = 0.0f;
    }

    public void Play()
    {
        if (_state == State.Paused)
        {
            _state = State.Playing;
            return;
        }
        _state = State.Playing;
        _played = 0.0f;
    }

    public void Pause()
    {
        if (_state == State.Playing)
            _state = State.Paused;
    }

    public void Stop()
    {
        _state = State.Stopped;
    }

    // No frames are decoded, so there is no video texture.
    public Texture2D GetVideoTexture()
    {
        return null;
    }

    void Update()
    {
        // A loaded movie starts by itself when auto play is on (the flag may be set after Load).
        if (_state == State.Loaded && m_bAutoPlay)
            Play();

        if (_state != State.Playing)
            return;

        _played += Time.deltaTime;
        if (_played < PlayTime)
            return;

        if (m_bLoop)
        {
            _played = 0.0f;
            return;
        }

        _state = State.Ended;
        if (OnEnd != null)
            OnEnd();
    }
}
