/*
 * Root of one character's frame data, where every child of the XML root becomes an fcFrameAnim for
 * one clip. After loading, CollectFrameSort builds each clip's sorted per-index event lists, and
 * _Clone calls it so clones get the same lists. The two preload methods walk those lists and
 * gather prefab names from every event. One covers chosen clip and index pairs, the other covers
 * everything.
 */
using UnityEngine;
using System.Collections.Generic;

// 캐릭터 프레임 정보
public class fcFramePreloadInfo
{
    public int _index = 0;

    public string _ani_name = string.Empty;

    /// <summary>
    /// Names a clip and a frame index to preload. Index 0 is the default and is the index whose
    /// events fcFrameData runs on every clip.
    /// </summary>
    public fcFramePreloadInfo(string ani_name, int index = 0)
    {
        _ani_name = ani_name;
        _index = index;
    }
}

public class fcFrameCharacter : fcFrameRoot
{
    /// <summary>
    /// Frames per second; 30 unless the XML supplies FrameRate.
    /// </summary>
    private float _fFrameRate = 30f;

    public fcFrameCharacter()
    {

    }


    public float p_fFrameRate
    {
        get { return _fFrameRate; }
        set { _fFrameRate = value; }
    }


    protected override fcFrameEdit _CreateClassType(string strClassType, string name, fcXmlNode node)
    {
        // Every child maps to fcFrameAnim, whatever strClassType says.
        return new fcFrameAnim(name, node);
    }


    protected override void _Load(fcXmlNode node)
    {
        node.GetAttr("FrameRate", ref _fFrameRate);
    }


    protected override fcFrameRoot _Clone(fcFrameRoot root_clone)
    {
        fcFrameCharacter clone = root_clone as fcFrameCharacter;

        // The per-index dictionaries are rebuilt from the clone's own child list.
        clone.CollectFrameSort();

        return clone;
    }


    public void CollectFrameSort()
    {
        foreach (fcFrameEdit edit in p_list_child)
        {
            // Relies on every child being an fcFrameAnim, which _CreateClassType ensures.
            fcFrameAnim frame_anim = edit as fcFrameAnim;
            frame_anim.CollectFrameSort();
        }
    }


    // 리소스 목록 구해오기
    public List<string> GetPreloadList(List<fcFramePreloadInfo> preload_info)
    {
        List<string> preload_list = new List<string>();

        foreach (fcFramePreloadInfo info in preload_info)
        {
            // Clips or indexes missing from the data are skipped silently.
            fcFrameEdit edit = GetChild(info._ani_name);
            if (edit == null)
            {
                continue;
            }

            fcFrameAnim frame_anim = edit as fcFrameAnim;

            List<fcFrameBase> frame_bases = null;
            if (frame_anim.p_frame_datas.TryGetValue(info._index, out frame_bases) == false)
            {
                continue;
            }

            foreach (fcFrameBase frame in frame_bases)
            {
                List<string> list = frame.GetPreloadList();
                // Events returning null or empty lists add nothing. Duplicates across events are
                // kept, e.g. two attacks using "Fire" add "Fire.prefab" twice.
                if (list == null || list.Count == 0)
                {
                    continue;
                }
                else
                {
                    preload_list.AddRange(list);
                }
            }
        }

        return preload_list;
    }


    public List<string> GetPreloadListAll()
    {
        List<string> preload_list = new List<string>();

        foreach (fcFrameEdit edit in p_list_child)
        {
            fcFrameAnim frame_anim = edit as fcFrameAnim;

            foreach (List<fcFrameBase> frame_bases in frame_anim.p_frame_datas.Values)
            {
                foreach (fcFrameBase frame in frame_bases)
                {
                    List<string> list = frame.GetPreloadList();
                    if (list == null || list.Count == 0)
                    {
                        continue;
                    }
                    else
                    {
                        preload_list.AddRange(list);
                    }
                }
            }
        }

        return preload_list;
    }
}
