/*
 * A track that owns time-keyed child frames built from XML by type name and leaves the per-frame
 * work to its Update overrides. Sort orders the children by ascending p_fTime and casts each one
 * to fcFrameBase, so every child must implement that interface.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
// 타입
public class fcFrameType : fcFrameEdit
{
	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcFrameType(string name, fcXmlNode node):base(name, node)
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
	{
		// The child class is found by name in Assembly-CSharp and created through its (string,
		// fcXmlNode) constructor: type Rotation yields fcFrameRotation, and an unknown type gives
		// null.
		System.Type type = System.Type.GetType("fcFrame" + strType + ", Assembly-CSharp");
		if(null == type)
		{
			return null;
		}

		return System.Activator.CreateInstance(type, new System.Object[]{strName, node}) as fcFrameEdit;
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
		return true;
	}

	//////////////////////////////////////////////////////////////////////
	// 자식 트리들 포문을 돌면서 정렬한다 [오름차순].
	//////////////////////////////////////////////////////////////////////
	public override void Sort()
	{
		// 시간순으로 정렬한다 [오름차순].
		_listChild.Sort(delegate(fcFrameEdit x, fcFrameEdit y){ return ((fcFrameBase)x).p_fTime.CompareTo(((fcFrameBase)y).p_fTime); } );
	}

	//////////////////////////////////////////////////////////////////////
	// 갱신하기!
	//////////////////////////////////////////////////////////////////////
	virtual public bool Update(float current_time, GameObject game_object)
	{
		// The base track applies nothing and returns true.
		return true;
	}
}
