/*
 * Plays background and effect audio using a sound table read from a text sheet. LoadDataSoundList
 * must run first: each sheet row whose Name matches an fcE_SOUND_TYPE name appends one entry to
 * _text_load_sound_list. The type-based overloads index that list by the enum's integer value, so
 * the sheet rows must be in enum order. Background sounds get their own AudioSource on the
 * listener object and are tracked in _SoundList, where Update ramps their volume for fades and
 * destroys sources that have faded out. Effect and 3D sounds use PlayOneShot and are not tracked,
 * and requests made while no AudioListener exists are queued and replayed by a later Update.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 사운드 제어 객체
/// </summary>
public class fcSoundInfo
{
    //! 사운드 소스
    public AudioSource m_BGSound = null;

    //! 사운드 이름
    public string m_strName = string.Empty;

    public fcSoundInfo(string strName, AudioSource audio)
    {
        m_strName = strName;
        m_BGSound = audio;
    }

    /// <summary>
    /// Fade duration in seconds. Update treats any value above zero as a fade in progress and zero
    /// as settled.
    /// </summary>
    public float time;

    /// <summary>
    /// True ramps the volume up to the BGM volume. False ramps it down, and the source is destroyed
    /// when it reaches zero.
    /// </summary>
    public bool fade_in;
}

public class fcSoundManager : fcSingleton<fcSoundManager>
{
    /// <summary>
    /// txt 사운드 리스트
    /// </summary>
    private class fcTextInputSound
    {
        public bool m_bLoop;
        public string m_strName = string.Empty;
        public float m_fVolume = 1.0f;
        public string m_strPlayScene = string.Empty;
    }

    private class fcTextLoadSoundInfo
    {
        /// <summary>
        /// Scene named in the LoadScene column. It keeps the enum's default value when the column
        /// matches no scene name.
        /// </summary>
        public fcE_GAMESCENE_TYPE _load_scene;
        public string file_name = string.Empty;
    }

    /// <summary>
    /// 이펙트 사운드 지연 재생
    /// </summary>
    private class fcDelayedPlaySoundInfo
    {
        public AudioClip clip;
        /// <summary>
        /// Fade time handed back to PlaySound on replay. It is not passed on for 3D entries.
        /// </summary>
        public float time;
        public bool effect_sound;
        /// <summary>
        /// Non-null marks a queued 3D sound.
        /// </summary>
        public GameObject sourcer;
    }

    //! 사운드 리스트 파일 이름
    private const string SOUND_LIST_FILE_NAME = "SoundList.txt";

    //! 사운드 타입 개수
    private const int SOUND_TYPE_COUNT = 59;

    //! 리스너 객체
    private GameObject _listener;

    //! 음소거 여부
    private bool _bMute;

    //! 로드 사운드 리스트
    private List<fcTextLoadSoundInfo> _text_load_sound_list = new List<fcTextLoadSoundInfo>();

    //! 사운드 정보 리스트
    private List<fcSoundInfo> _SoundList = new List<fcSoundInfo>();

    //! 삭제할 사운드 정보 리스트
    private List<fcSoundInfo> _SoundList_delete = new List<fcSoundInfo>();

    //! 지연 재생해야 하는 사운드 정보
    private List<fcDelayedPlaySoundInfo> _delayed_sound_info = new List<fcDelayedPlaySoundInfo>();

    //! 타격 효과음
    public List<fcE_SOUND_TYPE> _hit_sound_list = new List<fcE_SOUND_TYPE>();

    //! 배경음 볼륨
    private float _fBGMVolume = 1.0f;

    //! 이펙트음 볼륨
    private float _fEffectVolume = 1.0f;

    /// <summary>
    /// 배경음 볼륨
    /// </summary>
    public float p_fBGMVolume { get { return _fBGMVolume; } }

    /// <summary>
    /// 이펙트음 볼륨
    /// </summary>
    public float p_fEffectVolume { get { return _fEffectVolume; } }

    /// <summary>
    /// 음소거 여부
    /// </summary>
    public bool p_bMute { get { return _bMute; } }

    /// <summary>
    /// 씬 교체
    /// </summary>
    public void ChangeScene(fcE_GAMESCENE_TYPE type)
    {
        // Every tracked background sound starts a 0.3 s fade-out, and Update destroys each one
        // once it is silent.
        RemoveAll();

        if (type == fcE_GAMESCENE_TYPE.BattleScene)
        {
            // Forgetting the cached listener on entering the battle scene makes the next play or
            // Update search for that scene's AudioListener instead of reusing the old object.
            _listener = null;
        }
    }

    /// <summary>
    /// 리스너 객체를 반환한다.
    /// </summary>
    private GameObject GetListener()
    {
        // The cache is searched with FindObjectOfType only while it is null, and the result stays
        // null when the scene has no AudioListener.
        if (_listener == null)
        {
            AudioListener finder = GameObject.FindObjectOfType(typeof(AudioListener)) as AudioListener;
            if (finder != null)
            {
                _listener = finder.gameObject;
            }
        }

        return _listener;
    }

    /// <summary>
    /// 객체 업데이트
    /// </summary>
    public void Update()
    {
        // With no listener, no fade advances and queued sounds wait. This frame only tries to find
        // a listener.
        if (_listener == null)
        {
            GetListener();
            return;
        }

        foreach (fcSoundInfo ai in _SoundList)
        {
            if (ai.time > 0.0f)
            {
                if (ai.m_BGSound != null)
                {
                    // Per-frame step chosen so that a full swing from 0 to 1 takes time seconds.
                    // With time 0.5 and deltaTime 0.02, the volume moves by 0.04 each frame.
                    float rate = 1.0f / ai.time * Time.deltaTime;
                    if (ai.fade_in == true)
                    {
                        // While muted, a fade-in does not advance: the source keeps its current
                        // volume (zero when it was started muted) and time stays above zero, so
                        // the fade resumes after unmuting.
                        if (_bMute == false)
                        {
                            ai.m_BGSound.volume += rate;

                            // Reaching the BGM volume clamps the volume and sets time to zero,
                            // which ends the fade.
                            if (ai.m_BGSound.volume >= _fBGMVolume)
                            {
                                ai.time = 0.0f;
                                ai.m_BGSound.volume = _fBGMVolume;
                            }
                        }
                    }
                    else
                    {
                        if (_bMute == false)
                        {
                            ai.m_BGSound.volume -= rate;
                            if (ai.m_BGSound.volume <= 0.0f)
                            {
                                _SoundList_delete.Add(ai);
                            }
                        }
                        else
                        {
                            // A fade-out requested while muted removes the sound on this frame
                            // without ramping.
                            _SoundList_delete.Add(ai);
                        }
                    }
                }
                else
                {
                    // An entry whose AudioSource no longer exists is dropped, but only while a
                    // fade is pending.
                    _SoundList_delete.Add(ai);
                }
            }
        }

        // Removal runs after the loop because _SoundList cannot change while it is being
        // enumerated. Destroy removes only the AudioSource component, not the listener object.
        if (_SoundList_delete.Count > 0)
        {
            foreach (fcSoundInfo ai in _SoundList_delete)
            {
                if (ai.m_BGSound != null)
                {
                    GameObject.Destroy(ai.m_BGSound);
                }

                _SoundList.Remove(ai);
            }

            _SoundList_delete.Clear();
        }

        // Each queued request is replayed now that a listener exists, and then the whole queue is
        // emptied.
        foreach (fcDelayedPlaySoundInfo buf in _delayed_sound_info)
        {
            // The object cast compares the reference directly and skips Unity's destroyed-object
            // check. A 3D entry whose sourcer was destroyed still takes this branch, and
            // PlaySound3D then drops it through its own null test.
            if ((object)buf.sourcer == null)
            {
                PlaySound(buf.clip, buf.effect_sound, buf.time);
            }
            else
            {
                PlaySound3D(buf.sourcer, buf.clip);
            }
        }

        if (_delayed_sound_info.Count > 0)
        {
            _delayed_sound_info.Clear();
        }
    }

    /// <summary>
    /// 오디오 소스 객체를 반환한다.
    /// </summary>
    private AudioSource GetAudioSource(GameObject sourcer)
    {
        if (sourcer == null)
        {
            return null;
        }

        // Reuses the first AudioSource on the object that has no clip, or else adds a new one.
        // PlayOneShot does not assign a clip, so one-shot sources stay reusable, while background
        // sources keep their clip and are never picked.
        AudioSource[] source_list = sourcer.GetComponents<AudioSource>();
        if (source_list != null)
        {
            foreach (AudioSource s in source_list)
            {
                if (s.clip == null)
                {
                    return s;
                }
            }
        }

        return sourcer.AddComponent<AudioSource>();
    }

    /// <summary>
    /// 사운드 로드
    /// </summary>
    private AudioClip _LoadSound(string strSound)
    {
        // Callers treat a null result as nothing to play. This happens when the load yields no
        // AudioClip.
        return fcResourceManager.Instance.Load(strSound) as AudioClip;
    }

    /// <summary>
    /// 메인 사운드 재생
    /// 이미 재생중이면 넘어간다.
    /// </summary>
    public void PlayMainSound()
    {
        //메인 사운드(1)을 재생하고 있지 않을 때 재생한다.
        if (IsPlayingSound(fcE_SOUND_TYPE.MainSound) == false)
        {
            // Starts the main sound as background music with the default 1 s fade-in.
            PlaySound(fcE_SOUND_TYPE.MainSound, false);
        }
    }

    /// <summary>
    /// 타입으로 검색해서 사운드를 재생하다
    /// </summary>
    public fcSoundInfo PlaySound(fcE_SOUND_TYPE type, bool bEffectSound = true, float time = 1.0f)
    {
        // Enum values at or past the number of loaded rows are ignored. For smaller values, the
        // row at that position supplies the file name.
        if ((int)type >= _text_load_sound_list.Count)
        {
            return null;
        }

        AudioClip clip = _LoadSound(_text_load_sound_list[(int)type].file_name);

        return PlaySound(clip, bEffectSound, time);
    }

    /// <summary>
    /// 사운드를 재생한다.
    /// <returns>사운드 정보 객체</returns>
    /// </summary>
    public fcSoundInfo PlaySound(string strSound, bool bEffectSound, float time = 1.0f)
    {
        AudioClip clip = _LoadSound(strSound);

        return PlaySound(clip, bEffectSound, time);
    }

    /// <summary>
    /// 사운드를 재생한다.
    /// <returns>사운드 정보 객체</returns>
    /// </summary>
    public fcSoundInfo PlaySound(AudioClip clip, bool bEffectSound = false, float time = 1.0f)
    {
        if (clip == null)
        {
            return null;
        }

        // _listener is refreshed so that background sources attach to the current scene's listener
        // object.
        _listener = GetListener();

        if (_listener == null)
        {
            //씬이 변하면서 아직 리스너가 없으면 지연 재생시킨다.
            fcDelayedPlaySoundInfo info = new fcDelayedPlaySoundInfo();
            info.clip = clip;
            info.time = time;
            info.effect_sound = bEffectSound;
            // The request is kept for Update to retry, and the caller receives null.
            _delayed_sound_info.Add(info);
            return null;
        }

        // Mute forces the volume to zero. A silent effect is skipped entirely, but silent
        // background music is still started so that SetMute or SetVolume can raise it later.
        float volume = (bEffectSound == true ? _fEffectVolume : _fBGMVolume);
        if (_bMute == true)
        {
            volume = 0.0f;
        }

        if (volume == 0.0f && bEffectSound == true)
        {
            return null;
        }

        if (bEffectSound == false)
        {
            //배경음
            AudioSource source = _listener.AddComponent<AudioSource>();
            source.priority = 255;
            // With a positive time the source starts at zero and Update raises it. With a time of
            // 0 or less it starts at full volume and no fade runs.
            source.volume = time > 0.0f ? 0.0f : volume;
            source.clip = clip;
            source.Play();
            source.loop = true;

            // The entry is keyed by clip.name. RemoveSound and IsPlayingSound compare against this
            // key after stripping folders and the extension from their argument.
            fcSoundInfo info = new fcSoundInfo(clip.name, source);
            info.fade_in = true;
            info.time = time;

            _SoundList.Add(info);

            return info;
        }
        else
        {
            //이펙트음
            AudioSource source = GetAudioSource(_listener);
            // No entry is added, so effects cannot be faded or stopped through this manager.
            source.PlayOneShot(clip, volume);
        }

        return null;
    }

    /// <summary>
    /// 3D 사운드를 재생한다.
    /// </summary>
    public void PlaySound3D(GameObject sourcer, fcE_SOUND_TYPE type, float pitch = 1.0f)
    {
        if ((int)type >= _text_load_sound_list.Count)
        {
            return;
        }

        AudioClip clip = _LoadSound(_text_load_sound_list[(int)type].file_name);
        // The volume of 1 passed here is scaled by the effect volume in the overload below.
        PlaySound3D(sourcer, clip, 1.0f, pitch);
    }

    /// <summary>
    /// 3D 사운드를 재생한다.
    /// </summary>
    public void PlaySound3D(GameObject sourcer, AudioClip clip, float volume = 1.0f, float pitch = 1.0f)
    {
        // When the effect volume is zero, 3D sounds are skipped before the listener check, so they
        // are not even queued.
        if (sourcer == null || clip == null || _fEffectVolume == 0.0f)
        {
            return;
        }

        _listener = GetListener();

        if (_listener == null)
        {
            //씬이 변하면서 아직 리스너가 없으면 지연 재생시킨다.
            fcDelayedPlaySoundInfo info = new fcDelayedPlaySoundInfo();
            info.clip = clip;
            info.sourcer = sourcer;
            // Only the clip and sourcer are queued, so the replay in Update runs with volume 1 and
            // pitch 1.
            _delayed_sound_info.Add(info);
            return;
        }

        // Muted 3D sounds are dropped only once a listener exists. Queued ones are checked again
        // when they are replayed.
        if (_bMute == true)
        {
            return;
        }

        AudioSource source = GetAudioSource(sourcer);
        source.pitch = pitch;
        // The source's custom rolloff curve, applied out to 60 units with full 3D blend, makes the
        // sound depend on the distance between sourcer and listener.
        source.rolloffMode = AudioRolloffMode.Custom;
        source.maxDistance = 60.0f;
        source.spatialBlend = 1.0f;
        // The final volume is the product of both values: 0.5 requested with an effect volume of
        // 0.8 gives 0.4.
        source.PlayOneShot(clip, volume * _fEffectVolume);
    }

    public void PlaySound3D(GameObject sourcer, string sound_name, float pitch = 1.0f)
    {
        AudioClip clip = _LoadSound(sound_name);
        PlaySound3D(sourcer, clip, 1.0f, pitch);
    }

    /// <summary>
    /// 사운드를 정지한다.
    /// </summary>
    public void RemoveSound(fcE_SOUND_TYPE type, float time = 0.5f)
    {
        if ((int)type >= _text_load_sound_list.Count)
        {
            return;
        }

        RemoveSound(_text_load_sound_list[(int)type].file_name, time);
    }

    /// <summary>
    /// 사운드를 정지한다.
    /// </summary>
    public void RemoveSound(string strSound, float time = 0.5f)
    {
        // Names are compared without folder or extension, to match the clip.name stored by
        // PlaySound. Find returns only the first match.
        strSound = Path.GetFileNameWithoutExtension(strSound);

        fcSoundInfo info = _SoundList.Find(
               delegate (fcSoundInfo item)
               {
                   return item.m_strName == strSound;
               }
           );

        if (info != null)
        {
            // A fade already in progress keeps its remaining duration and only switches direction.
            // A settled sound gets the requested time, or 0.1 s when that time is not positive.
            if (info.time == 0.0f)
            {
                info.time = time > 0.0f ? time : 0.1f;
            }
            info.fade_in = false;
        }
    }

    /// <summary>
    /// 모든 사운드를 정지한다.
    /// </summary>
    public void RemoveAll()
    {
        foreach (fcSoundInfo info in _SoundList)
        {
            // A fixed 0.3 s fade-out is applied to every tracked sound, replacing any fade in
            // progress.
            info.time = 0.3f;
            info.fade_in = false;
        }
    }

    /// <summary>
    /// 재생 중인 사운드가 있는지 판별한다.
    /// </summary>
    public bool IsPlayingSound()
    {
        // Sounds that are still fading out count as playing here.
        return (_SoundList.Count > 0);
    }

    /// <summary>
    /// 재생 중인 사운드인지 판별한다.
    /// </summary>
    public bool IsPlayingSound(fcE_SOUND_TYPE type)
    {
        if ((int)type >= _text_load_sound_list.Count)
        {
            return false;
        }

        return IsPlayingSound(_text_load_sound_list[(int)type].file_name);
    }

    /// <summary>
    /// 재생 중인 사운드인지 판별한다.
    /// </summary>
    public bool IsPlayingSound(string sound_name)
    {
        bool bResult = true;

        sound_name = Path.GetFileNameWithoutExtension(sound_name);

        if (_SoundList.Count > 0)
        {
            fcSoundInfo info = _SoundList.Find(
                   delegate (fcSoundInfo item)
                   {
                       return item.m_strName == sound_name;
                   }
               );

            // A match counts as playing only while its fade_in flag is true. A sound that is
            // fading out, for example after RemoveSound, reports false.
            if (info != null && info.fade_in == bResult)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 재생 중인 사운드들의 볼륨을 설정한다.
    /// </summary>
    private void SetVolumeSound(float fVolume)
    {
        foreach (fcSoundInfo info in _SoundList)
        {
            // Volume is capped at the BGM volume: passing 0 silences every tracked sound, and
            // passing _fBGMVolume restores them. This also sets the level of any sound that is
            // mid-fade.
            info.m_BGSound.volume = fVolume > _fBGMVolume ? _fBGMVolume : fVolume;
        }
    }

    /// <summary>
    /// 사운드의 볼륨을 설정한다.
    /// </summary>
    public void SetVolume(float fBGMVolume, float fEffectVolume)
    {
        // Both values are stored even while muted, so unmuting restores the new BGM level. The
        // effect volume affects only later plays.
        _fBGMVolume = fBGMVolume;
        _fEffectVolume = fEffectVolume;

        //음소거가 아닐때만 볼륨 조절
        if (!_bMute)
        {
            SetVolumeSound(_fBGMVolume);
        }
    }

    /// <summary>
    /// 음소거
    /// </summary>
    public void SetMute(bool bMute)
    {
        _bMute = bMute;

        if (bMute)
        {
            //기존에 재생 중인 사운드는 음소거시킨다.
            SetVolumeSound(0.0f);
        }
        else
        {
            //음소거가 풀렸을 때 원래의 볼륨으로 돌려준다.
            SetVolumeSound(_fBGMVolume);
        }
    }

    /// <summary>
    /// 사운드 리스트 로드하기
    /// </summary>
    public bool LoadDataSoundList()
    {
        fcDataLoader data_loader = new fcDataLoader();
        return LoadSoundList(data_loader);
    }

    /// <summary>
    /// 사운드 리스트 파일을 로드한다.
    /// </summary>
    private bool LoadSoundList(fcDataLoader data_loader)
    {
        // Loading fails when the text file cannot be read or when no sheet is registered under the
        // same name.
        if (data_loader.LoadText(SOUND_LIST_FILE_NAME) == false)
        {
            return false;
        }

        fcDataSheet sheet = data_loader.FindSheet(SOUND_LIST_FILE_NAME);
        if (sheet == null)
        {
            return false;
        }

        sheet.Begin();
        // Rows that do not match are skipped, because the result of SetSoundData is ignored.
        while (sheet.Next())
        {
            SetSoundData(sheet);
        }

        //체크
        for (int i = 0; i < SOUND_TYPE_COUNT; ++i)
        {
            // Only the number of matched rows is checked, not which type each row named. The list
            // is never cleared here, so a second load appends after the first one, and the first
            // entries keep their indexes.
            if (i >= _text_load_sound_list.Count || _text_load_sound_list[i] == null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// 사운드 리스트 데이터 읽기
    /// </summary>
    private bool SetSoundData(fcDataSheet data_sheet)
    {
        // The five hit types are reset on every row, so the list ends up the same however many
        // rows there are.
        _hit_sound_list.Clear();
        _hit_sound_list.Add(fcE_SOUND_TYPE.Hit1);
        _hit_sound_list.Add(fcE_SOUND_TYPE.Hit2);
        _hit_sound_list.Add(fcE_SOUND_TYPE.Hit3);
        _hit_sound_list.Add(fcE_SOUND_TYPE.Hit4);
        _hit_sound_list.Add(fcE_SOUND_TYPE.Hit5);

        string strName = string.Empty;
        string strFileName = string.Empty;

        // A missing column rejects the row before anything is added.
        if (!data_sheet.GetData("Name", ref strName, false))
        {
            return false;
        }

        strName = strName.Trim();

        if (!data_sheet.GetData("FileName", ref strFileName, false))
        {
            return false;
        }

        string strLoadScene = string.Empty;
        if (!data_sheet.GetData("LoadScene", ref strLoadScene, false))
        {
            return false;
        }

        strFileName = strFileName.Trim();

        bool bFind = false;
        // Name must equal the ToString of one of the first 59 enum values. The new entry is
        // appended at the end of the list, not placed at that value's index.
        for (int i = 0; i < SOUND_TYPE_COUNT; ++i)
        {
            fcE_SOUND_TYPE type = (fcE_SOUND_TYPE)i;
            if (strName == type.ToString())
            {
                fcTextLoadSoundInfo info = new fcTextLoadSoundInfo();
                info.file_name = strFileName;
                // LoadScene text is compared with every scene name. If nothing matches, the
                // default value stays.
                foreach (fcE_GAMESCENE_TYPE scene in System.Enum.GetValues(typeof(fcE_GAMESCENE_TYPE)))
                {
                    if (strLoadScene == scene.ToString())
                    {
                        info._load_scene = scene;
                        break;
                    }
                }

                _text_load_sound_list.Add(info);
                bFind = true;

                break;
            }
        }

        if (!bFind)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// 전투씬에서 로드할 사운드 파일 목록
    /// </summary>
    public List<string> PreloadBattleResource()
    {
        // Returns the file names of rows tagged BattleScene, in sheet order.
        List<string> list = new List<string>();
        foreach (fcTextLoadSoundInfo _info in _text_load_sound_list)
        {
            if (_info._load_scene == fcE_GAMESCENE_TYPE.BattleScene)
            {
                list.Add(_info.file_name);
            }
        }
        return list;
    }

    /// <summary>
    /// 사운드 리스너 초기화
    /// </summary>
    public void ClearListener()
    {
        // The next play or Update will search for an AudioListener again.
        _listener = null;
    }

    public fcE_SOUND_TYPE GetSoundType(string strType)
    {
        // Linear search by enum name. fcE_SOUND_TYPE.Count is returned when nothing matches.
        System.Array list = System.Enum.GetValues(typeof(fcE_SOUND_TYPE));
        foreach (fcE_SOUND_TYPE _type in list)
        {
            if (_type.ToString() == strType)
            {
                return _type;
            }
        }
        return fcE_SOUND_TYPE.Count;
    }
}
