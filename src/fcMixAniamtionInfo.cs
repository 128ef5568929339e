/*
 * Holds one named mix of animations read from XML Anim children. It keeps them in four lists that
 * share an index for each entry. Only the key list, a short key paired with the loop time, is
 * exposed to callers.
 */
using UnityEngine;
using System.Collections.Generic;

//////////////////////////////////////////////////////////////////////
// mix.
public class fcMixAniamtionInfo : fcFrameEdit
{
	// first, second, loop.
	List<KeyValuePair<string, float>> _anim_order = new List<KeyValuePair<string, float>>();

	// true, false.
	List<bool> _anim_order_is_loop = new List<bool>();

	// key, cycle time.
	List<KeyValuePair<string, float>> _anim_order_key = new List<KeyValuePair<string, float>>();

	// xml node.
	List<fcXmlNode> _xml_order = new List<fcXmlNode>();

	//////////////////////////////////////////////////////////////////////
	// constructor.
	//////////////////////////////////////////////////////////////////////
	public fcMixAniamtionInfo(string name, fcXmlNode node):base(name, node)
	{
	}

	//////////////////////////////////////////////////////////////////////
	// 컴포넌트
	//////////////////////////////////////////////////////////////////////
	public List<KeyValuePair<string, float>> p_anim_order_key { get { return _anim_order_key; } }

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override fcFrameEdit _AddChild(fcXmlNode node, string strType, string strName)
	{
		return null;
	}

	//////////////////////////////////////////////////////////////////////
	// 파일에서 읽어오기.
	//////////////////////////////////////////////////////////////////////
	protected override bool _Load(fcXmlNode node)
	{
		List<fcXmlNode> anim_list = node.GetChilds("Anim");
		if(anim_list == null)
		{
			// No Anim children leaves all lists empty and still counts as a successful load.
			return true;
		}

		foreach(fcXmlNode child in anim_list)
		{
			string anim_name = string.Empty;
			child.GetAttr("Name", ref anim_name);

			float cycle_time = 0.0f;
			child.GetAttr("LoopTime", ref cycle_time);

			bool need_loop = false;
			child.GetAttr("IsLoop", ref need_loop);

			// first second loop.
			_anim_order.Add(new KeyValuePair<string, float>(anim_name, cycle_time));
			// true , false.
			_anim_order_is_loop.Add(need_loop);
			// Each Anim child adds one entry to every list in document order, so index i refers to
			// the same animation in all of them.
			_xml_order.Add(child);

			// 키값.
			int pos = anim_name.LastIndexOf("_");
			// The key is the text after the last underscore, so Run_Start gives Start. With no
			// underscore, LastIndexOf returns -1 and Substring(0) keeps the whole name.
			anim_name = anim_name.Substring(pos + 1);
			_anim_order_key.Add(new KeyValuePair<string, float>(anim_name, cycle_time));
		}

		return true;
	}
}
