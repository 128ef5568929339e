/*
 * Replaces each ASCII letter a to z in this object's UIInput, or else its UILabel, with the
 * matching entry of a shared static table of 26 code points. Inputs are rewritten on every change,
 * and labels one frame after start or whenever OnChangeLabel is called. An object with neither
 * component is destroyed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class fcUIConver_LowFont : MonoBehaviour {
	private UILabel _lbl;
	private UIInput _input;

	int _a_code;
	int _z_code;
	static List<int> _low_code = new List<int>();

	void Awake()
	{
		if (_low_code.Count == 0)
		{
			for (int i = 0; i < 26; ++i)
			{
				_low_code.Add(388 + i);
			}
		}
		_input = gameObject.GetComponent<UIInput>();
		if (_input != null)
		{
			EventDelegate.Add(_input.onChange, OnChange);
		}
		else
		{
			_lbl = GetComponent<UILabel>();
			if (_lbl == null)
			{
				GameObject.Destroy(gameObject);
			}
		}

		_a_code = Convert.ToInt32('a');
		_z_code = Convert.ToInt32('z');
	}

	IEnumerator Start()
	{
		yield return null;
		OnChangeLabel();
	}

	public void OnChangeLabel()
	{
		if (_lbl != null)
		{
			_lbl.text = Transfer(_lbl.text);
		}
	}

	void OnChange()
	{
		// Replacement characters fall outside a to z, so converting already converted text leaves
		// it unchanged.
		_input.value = Transfer(_input.value);
	}

	string Transfer(string text)
	{
		char[] chrs = text.ToCharArray();
		for (int i = 0; i < text.Length; ++i)
		{
			int _ascii_code = Convert.ToInt32(text[i]);
			if (_ascii_code >= _a_code && _ascii_code <= _z_code)
			{
				// The offset from 'a' indexes the table, so 'c' gives offset 2 and becomes
				// character 390.
				int subtraction = _ascii_code - _a_code;
				chrs[i] = Convert.ToChar(_low_code[subtraction]);
			}
		}
		return new string(chrs);
	}
}
