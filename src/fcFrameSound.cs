/*
 * A frame action that plays one sound picked at random from weighted SoundInfo child nodes. _Load
 * builds a list of entries holding a name, volume and weight. Unless sound is muted, Execute picks
 * an entry in proportion to its weight, loads its clip on first use and plays it in 3D at the
 * given object. GetPreloadList reports every entry's file so that all clips can be loaded ahead.
 */
using System.Collections.Generic;
using UnityEngine;

public class fcFrameSound : fcFrameEdit
    , fcFrameBase
{
    private float _fTime;

    private class Frame_Sound_info
    {
        public AudioClip _audio_clip;
        public fcXmlNode _node;
        
        public string _audio_name = string.Empty;
        public float _volume = 1f;
        public int _rate = 1;
    }
    private List<Frame_Sound_info> _audio_infos = new List<Frame_Sound_info>();

    public fcFrameSound(string name, fcXmlNode node)
        : base(name, node)
    {
        
    }
    public float p_fTime { get { return _fTime; } set { _fTime = value; } }

    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return null;
    }
    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Time", ref _fTime);

        List<fcXmlNode> sound_list = node.GetChilds("SoundInfo");
        if (sound_list == null)
            return true;

        // These are declared once, outside the loop. If GetAttr leaves a value unset for a missing
        // attribute, a node takes that value from the previous node instead of a default.
        float volume_ = 1.0f;
        string resname_ = string.Empty;
        int rate_ = 1;

        _audio_infos.Clear();

        for (int i = 0; i < sound_list.Count; ++i)
        {
            sound_list[i].GetAttr("Volume", ref volume_);
            sound_list[i].GetAttr("ResName", ref resname_);
            sound_list[i].GetAttr("Rate", ref rate_);

            Frame_Sound_info info = new Frame_Sound_info();
            info._volume = volume_;
            info._audio_name = resname_;
            info._rate = rate_;
            info._node = sound_list[i];

            _audio_infos.Add(info);
        }

        return true;
    }
    public void Execute(GameObject parent, float current_time, bool is_visible)
    {
        if (fcSingleton<fcSoundManager>.Instance.p_bMute)   
            return;

        // With no entries, sum is 0, Random.Range(0, 0) returns 0, and the loop below plays
        // nothing.
        int sum = 0;

        for (int i = 0; i < _audio_infos.Count; ++i)
        {
            sum += _audio_infos[i]._rate;
        }

        // Integer Random.Range excludes its upper bound, so random lies in 0..sum-1. E.g. rates 1
        // and 3 give sum 4: 0 picks the first entry and 1 to 3 pick the second.
        int random = Random.Range(0, sum);
        int sum2 = 0;

        for (int i = 0; i < _audio_infos.Count; ++i)
        {
            Frame_Sound_info info = _audio_infos[i];

            sum2 += info._rate;

            if (random < sum2)
            {
                if (info._audio_clip == null)
                {
                    info._audio_clip = fcSingleton<fcResourceManager>.Instance.Load(info._audio_name + ".mp3") as AudioClip;
                }

                // A clip that fails to load ends the search without trying another entry. The load
                // is retried on the next call.
                if (info._audio_clip == null)
                    break;

                fcSingleton<fcSoundManager>.Instance.PlaySound3D(parent, info._audio_clip, info._volume, 1f);
                break;
            }
        }
    }
    public void EndProcess(GameObject parent)
    {

    }

    public List<string> GetPreloadList()
    {
        List<string> names = new List<string>();
        // Every entry is listed, not only the one that will play.
        for (int i = 0; i < _audio_infos.Count; ++i)
        {
            names.Add(_audio_infos[i]._audio_name + ".mp3");
        }
        return names;
    }

}
