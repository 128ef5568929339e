using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the line objects of skills (e.g. a pulling chain): each line is its own GameObject with a
/// LineRenderer; Clear destroys all that are left.
/// </summary>
public class fcLineRenderer : fcSingleton<fcLineRenderer>
{
	List<LineRenderer> _line_list = new List<LineRenderer>();

	public LineRenderer CreateLine(float width, int vertex_count, Color color, string shader_name)
	{
		GameObject go = new GameObject("Line");
		LineRenderer line = go.AddComponent<LineRenderer>();
		line.SetVertexCount(vertex_count);
		line.SetWidth(width, width);
		line.SetColors(color, color);

		Shader shader = Shader.Find(shader_name);
		if (shader != null)
			line.material = new Material(shader);

		_line_list.Add(line);
		return line;
	}

	public void Delete(LineRenderer line)
	{
		if (line == null)
			return;

		_line_list.Remove(line);
		UnityEngine.Object.Destroy(line.gameObject);
	}

	public void Clear()
	{
		foreach (LineRenderer line in _line_list)
		{
			if (line != null)
				UnityEngine.Object.Destroy(line.gameObject);
		}
		_line_list.Clear();
	}
}
