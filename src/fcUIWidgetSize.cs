/*
 * Holds inspector-set widget width, height, depth, colour and full-size flag.
 */
using UnityEngine;

public class fcUIWidgetSize : MonoBehaviour
{
	public bool m_bFullsize = false;
	public int m_width = 0;
	public int m_height = 0;
	public int m_depth = 0; 
	public Color m_color = Color.white;
}
