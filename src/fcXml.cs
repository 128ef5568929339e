using System.IO;
using System.Xml;

/// <summary>
/// An XML document (map data, map info, frame and cut-scene files) whose top element is reached
/// with GetRootChild.
/// </summary>
public class fcXml
{
    XmlDocument _document = new XmlDocument();

    public string p_InnerXml { get { return _document.InnerXml; } }

    /// <summary>
    /// Reads file_name through fcResourceManager.LoadText when is_res_mgr is set (downloaded file or
    /// asset), otherwise from the file system. False when there is no text.
    /// </summary>
    public bool Load(string file_name, bool is_res_mgr = false)
    {
        string text = is_res_mgr
            ? fcSingleton<fcResourceManager>.Instance.LoadText(file_name)
            : File.ReadAllText(file_name);

        if (text.Length == 0)
            return false;

        LoadXml(text);
        return true;
    }

    public void LoadXml(string xml)
    {
        _document = new XmlDocument();
        _document.LoadXml(xml);
    }

    /// <summary>
    /// The document's top element when it is named name, otherwise null.
    /// </summary>
    public fcXmlNode GetRootChild(string name)
    {
        XmlElement root = _document.DocumentElement;
        if (root == null || root.Name != name)
            return null;

        return new fcXmlNode(root);
    }

    /// <summary>
    /// Starts the document with a new top element.
    /// </summary>
    public fcXmlNode CreateRootNode(string name)
    {
        XmlElement root = _document.CreateElement(name);
        _document.AppendChild(root);
        return new fcXmlNode(root);
    }
}
