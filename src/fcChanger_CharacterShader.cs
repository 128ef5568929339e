using UnityEngine;
using System;

public class fcChanger_CharacterShader : MonoBehaviour {
	private Shader[] _lst_org_shader;
	private SkinnedMeshRenderer[] _lst_org_mesh;

	public static fcChanger_CharacterShader Change(GameObject go, String str_shader){
		// find shader object first
		Shader s_ch_shader = Shader.Find (str_shader);

		// fail checker
		if (s_ch_shader == null || go == null)
			return null;

		// find skinned mesh first
		SkinnedMeshRenderer[] lst_mesh = go.GetComponentsInChildren<SkinnedMeshRenderer> ();
		// With no skinned meshes nothing is added or stored and the caller gets null.
		if (lst_mesh == null || lst_mesh.Length <= 0)
			return null;

		// find script: ch_shader for roll-back
		fcChanger_CharacterShader ch_shader = go.GetComponent<fcChanger_CharacterShader> ();

		// no script yet, add now
		if (ch_shader == null)
			ch_shader = go.AddComponent<fcChanger_CharacterShader> ();

		// if no original shader, store
		if (ch_shader._lst_org_shader == null) {
			ch_shader._lst_org_shader = new Shader[lst_mesh.Length];
			ch_shader._lst_org_mesh = lst_mesh;

			for(int i=0;i<lst_mesh.Length;i++)
				ch_shader._lst_org_shader[i] = lst_mesh[i].material.shader;
		}

		// apply new shader
		foreach (var mesh in lst_mesh)
			mesh.material.shader = s_ch_shader;
		
		// change: activ = true
		ch_shader.enabled = true;
		
		// return script
		return ch_shader;
	}

	public static void RollBack(GameObject go){
		if (go == null)
			return;
		
		// find script: ch_shader for roll-back
		// if no script, it is not changed object. just return
		fcChanger_CharacterShader ch_shader = go.GetComponent<fcChanger_CharacterShader> ();
		if (ch_shader == null)
			return;
		
		// find skinned mesh first
		SkinnedMeshRenderer[] lst_mesh = go.GetComponentsInChildren<SkinnedMeshRenderer> ();
		if (lst_mesh == null || lst_mesh.Length <= 0)
			return;
		
		// roll-back
		for(int i=0;i<ch_shader._lst_org_mesh.Length;i++)
			if (ch_shader._lst_org_mesh[i] != null)
				ch_shader._lst_org_mesh[i].material.shader = ch_shader._lst_org_shader[i];
	}
}
