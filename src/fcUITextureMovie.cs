/*
 * Plays a video into a UITexture through MediaPlayerCtrl. Awake points the player at the texture
 * object, turns off autoplay and looping, routes both end and error to EndCallback, and hides the
 * skip button. Init activates the object and resolves the path: streaming names are used as given,
 * and bundled bytes are written to a local file. It then mutes sound and loads. EndCallback runs
 * the caller's callback, restores the user's mute option and deactivates the object.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// "MediaPlayer_Hi_res_Trail" 오브젝트
/// 안에 컴포넌트 구성
/// FPS + MediaPlayer + UITexture
/// MediaPlayer의 materials를 UITexture로 대체한 것입니다.
/// </summary>
public class fcUITextureMovie : fcUIGlobal
{
    const string _btn_skip = "Btn_Skip";

    GameObject _go_btn_skip;
    UITexture _texture;

    public Callback p_end_play_cb;
    UIPanel _panel;
    /// <summary>
    /// Panel depth recorded in Awake; Init restores it, so a SetPanelDepth change lasts only one
    /// playback.
    /// </summary>
    int _normal_depth;

    // fcUITextureMovie Components
    MediaPlayerCtrl _mpc;

    void Awake()
    {
        fcGameObject.FindComponent<UITexture>(gameObject, "Texture", ref _texture, true);
        fcGameObject.FindComponent<MediaPlayerCtrl>(gameObject, ref _mpc, true);

        _panel = GetComponent<UIPanel>();
        _normal_depth = _panel.depth;
        
        // 텍스쳐를 미리 준비.
        _mpc.m_TargetMaterial = new GameObject[1];
        // The player renders into the texture's own object.
        _mpc.m_TargetMaterial[0] = _texture.gameObject;
        _mpc.m_bAutoPlay = false;
        _mpc.m_bLoop = false;
        _mpc.OnEnd = this.EndCallback;
        _mpc.OnVideoError = this.ErrorCallback;

        _go_btn_skip = fcUIEventButton.EventClick(gameObject, _btn_skip, fcE_SOUND_TYPE.Button);
        _go_btn_skip.SetActive(false);
    }

    public void Init(string movie_name, Callback end_cb = null, bool is_start_now = true, bool is_loop = false, bool is_streaming = false)
    {
        gameObject.SetActive(true);

        string path = string.Empty;

        _panel.depth = _normal_depth;

        p_end_play_cb = end_cb;

        if (is_streaming)
        {
            path = movie_name;
        }
        else
        {
            // 1. 영상 저장.
            string name = movie_name.Contains(".bytes") ? movie_name.Replace(".bytes", ".mp4") : movie_name;
            path = fcSingleton<fcLocalFileManager>.Instance.GetLocalPath() + name;

            // Rewrites the file when the update flag is set or the file is absent; SaveMovieFile
            // clears the flag after writing.
            if (fcSingleton<fcUserConfig>.Instance.p_platform_bundles_update || (!File.Exists(path)) )
            {
                byte[] file_byte = fcSingleton<fcResourceManager>.Instance.LoadBytes(movie_name);
                if (file_byte != null)
                {
                    SaveMovieFile(path, file_byte);
                }
                else
                {
                    // Missing resource bytes end playback at once, so the callback still runs and
                    // the object is hidden.
                    EndCallback();
                    return;
                }
            }

            // 2. 셋팅.
            path = "file://" + path;
        }

        // Muted before loading; EndCallback later applies the user's saved mute option rather than
        // simply unmuting.
        fcSingleton<fcSoundManager>.Instance.SetMute(true);
        _mpc.Load(path);
        _mpc.m_bLoop = is_loop;
        _mpc.m_bAutoPlay = is_start_now;
        // Texture is taken after Load so it comes from the newly loaded video.
        _texture.mainTexture = _mpc.GetVideoTexture();
    }

    public void SaveMovieFile(string file_path, byte[] file_byte)
    {
        File.WriteAllBytes(file_path, file_byte);
        fcSingleton<fcUserConfig>.Instance.SavePlatformBundlesUpdate(false);
    }

    public void EndCallback()
    {
        if (p_end_play_cb != null)
            p_end_play_cb();

        fcSingleton<fcSoundManager>.Instance.SetMute(fcSingleton<fcUserConfig>.Instance._option_info._sound_mute);
        gameObject.SetActive(false);
    }

    public void ErrorCallback(MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCode, MediaPlayerCtrl.MEDIAPLAYER_ERROR errorCodeExtra)
    {
        EndCallback();
    }

    public void Play()
    {
        _mpc.Play();
    }

    public void Stop()
    {
        _mpc.Stop();
    }

    public void Pause()
    {
        _mpc.Pause();
    }

    public void ResetUILabel()
    {
        fcSingleton<fcUIManager>.Instance.SetUILabelButton(gameObject, _btn_skip, "GT_Skip", true);
    }

    private void Event_Click(string event_name)
    {
        if (event_name == _btn_skip)
        {
            // End Cut Scene..
            Stop();
            // Skipping stops the player and then runs the same end path as a finished video.
            EndCallback();
        }
    }

    public void SetSkipOn(float secend)
    {
        // Unity cannot start a coroutine on an inactive object, so the skip delay is only
        // scheduled while active.
        if (gameObject.activeSelf)
        {
            StartCoroutine(ActiveSkip(secend));
        }
    }

    IEnumerator ActiveSkip(float secend)
    {
        yield return new WaitForSeconds(secend);
        _go_btn_skip.SetActive(true);
        // The skip label text is set when the button appears.
        ResetUILabel();
    }

    public void SetPanelDepth(int depth)
    {
        _panel.depth = depth;
    }
}
