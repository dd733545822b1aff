using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The laser game's modes, read from an XML text asset in Resources.
/// </summary>
[XmlRoot("ModeCollection")]
public class ModeContainer
{
    [XmlArray("Modes"), XmlArrayItem("Mode")]
    public List<Mode> modes = new List<Mode>();

    public static ModeContainer Load(string path)
    {
        TextAsset xml = Resources.Load(path) as TextAsset;
        XmlSerializer serializer = new XmlSerializer(typeof(ModeContainer));
        using (StringReader reader = new StringReader(xml.text))
        {
            return serializer.Deserialize(reader) as ModeContainer;
        }
    }
}

/// <summary>
/// One mode: its name and the text of each of its levels.
/// </summary>
public class Mode
{
    [XmlAttribute("name")]
    public string nameMode;

    [XmlArray("Levels"), XmlArrayItem("Text")]
    public List<string> texts = new List<string>();
}
