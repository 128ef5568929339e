/*
 * Attaches tutorial entries to a class, each holding a key, a UI name and two integer values; a
 * class may carry several.
 */
using System;

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class fcTutorialAttribute : System.Attribute
{
    private int _key;
    private string _ui_name;
    private int _value1;
    private int _value2;

    public fcTutorialAttribute(int key, string ui_name, int value1, int value2)
    {
        _key = key;
        _ui_name = ui_name;
        _value1 = value1;
        _value2 = value2;
    }
}
