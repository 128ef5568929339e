// Stand-in for the IMGUI ComboBox helper script (a drop-down list drawn with GUI buttons).
using UnityEngine;

public class ComboBox
{
    bool _open;
    int _selected = -1;

    // Draws the button, and below it the list while open; returns the selected index (-1 until
    // an entry is picked).
    public int List(Rect rect, string buttonText, GUIContent[] listContent, GUIStyle listStyle)
    {
        if (GUI.Button(rect, buttonText))
            _open = !_open;

        if (_open)
        {
            for (int i = 0; i < listContent.Length; i++)
            {
                Rect item = new Rect(rect.x, rect.y + rect.height * (i + 1), rect.width, rect.height);
                if (GUI.Button(item, listContent[i].text))
                {
                    _selected = i;
                    _open = false;
                }
            }
        }

        return _selected;
    }
}
