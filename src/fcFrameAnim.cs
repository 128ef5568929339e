/*
 * Holds the events of one animation clip read from XML. Each child node becomes an
 * fcFrameTypeIndex that groups events under one frame index. CollectFrameSort flattens these into
 * a dictionary keyed by index, with each list ordered by event time, and GetFrameData serves
 * lookups from it. CollectFrameSort must run after loading, or every lookup returns an empty list.
 */
using UnityEngine;
using System.Collections.Generic;

// 애니메이션
public class fcFrameAnim : fcFrameEdit
{
    private float _fSpeed = 1f;

    /// <summary>
    /// Filled only by CollectFrameSort and empty until then.
    /// </summary>
    private Dictionary<int, List<fcFrameBase>> _frame_datas = new Dictionary<int, List<fcFrameBase>>();

    public fcFrameAnim(string name, fcXmlNode node)
        : base(name, node)
    {
    }


    public Dictionary<int, List<fcFrameBase>> p_frame_datas
    {
        get { return _frame_datas; }
    }


    protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
    {
        return new fcFrameTypeIndex(strType, node);
    }


    protected override bool _Load(fcXmlNode node)
    {
        node.GetAttr("Speed", ref _fSpeed);

        return true;
    }


    // 해당 프레임 정보 얻기
    public List<fcFrameBase> GetFrameData(int frame_index)
    {
        // An unknown index returns a new empty list instead of null, so callers can iterate
        // without checking.
        if (_frame_datas.ContainsKey(frame_index) == false)
        {
            return new List<fcFrameBase>();
        }

        return _frame_datas[frame_index];
    }


    // 프레임 정리하기
    public void CollectFrameSort()
    {
        // The dictionary is rebuilt from scratch on each call, so calling again does not duplicate
        // events.
        _frame_datas = new Dictionary<int, List<fcFrameBase>>();

        for (int i = 0; i < _listChild.Count; i++)
        {
            fcFrameTypeIndex frame_index = _listChild[i] as fcFrameTypeIndex;

            // Several children can carry the same index, and their events are merged into one
            // list.
            if (_frame_datas.ContainsKey(frame_index.p_index) == false)
            {
                _frame_datas.Add(frame_index.p_index, new List<fcFrameBase>());
            }

            List<fcFrameBase> frame_list = _frame_datas[frame_index.p_index];

            for (int j = 0; j < frame_index.Count; j++)
            {
                frame_list.Add(frame_index[j] as fcFrameBase);
            }
        }

        foreach (List<fcFrameBase> list in _frame_datas.Values)
        {
            // Sorts by ascending p_fTime so the playback loop can walk events in order, e.g. times
            // 0.5, 0.1 become 0.1, 0.5. List.Sort is not stable, so events with equal times may
            // run in either order.
            list.Sort(delegate(fcFrameBase x, fcFrameBase y)
            {
                return x.p_fTime.CompareTo(y.p_fTime);
            });
        }
    }

    public void ChangeAnimationName(string set_ani_name)
    {
        // Renames the clip both in memory and in the backing XML attribute.
        _Name = set_ani_name;

        p_xmlNode.AddAttribute("Name", _Name);
    }
}
