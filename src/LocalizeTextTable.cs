using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Loads the local text table (text id and string, the ids being GlobalScript.TEXT_*) once in
/// Awake. AllTableLoader.LoadLocalText copies it into GlobalManager.localizeTextTable_g.
/// </summary>
public class LocalizeTextTable : MonoBehaviour
{
    public LocalizeTextTable.DataEntity textData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_LocalizeTextTable");
        string xml = textAssetFile.text;

        XmlSerializer doc = new XmlSerializer(typeof(LocalizeTextTable.DataEntity));
        StringReader reader = new StringReader(xml);

        // Throws on malformed XML or a root other than LocalizeTextList, leaving textData_ null.
        textData_ = doc.Deserialize(reader) as LocalizeTextTable.DataEntity;
    }

    public int GetDataSize()
    {
        // Counts the Text items under Texts; 0 when the list is empty.
        return textData_.Texts.Length;
    }

    public LocalizeTextTable.DataEntity GetData()
    {
        return textData_;
    }

	[XmlRootAttribute("LocalizeTextList")]
	public class DataEntity
	{
		List<LocalizeTextTable.TextEntity> texts_ = new List<LocalizeTextTable.TextEntity>();

		public DataEntity()
		{

		}
		[XmlArrayAttribute("Texts"), XmlArrayItem("Text")]
		public LocalizeTextTable.TextEntity[] Texts
		{
			// Returns a fresh copy on every read, so callers looping over it should read it once.
			get { return texts_.ToArray(); }
			set { texts_ = new List<LocalizeTextTable.TextEntity>(value); }
		}
	}
	[XmlRootAttribute("Text")]
	public class TextEntity
	{
		/// <summary>
		/// Each id must appear once in the file: the loader adds them to a dictionary.
		/// </summary>
		int id_;
		string textString_;

		public TextEntity()
		{

		}
		[XmlAttribute("id")]
		public int Id
		{
			get { return this.id_; }
			set { this.id_ = value; }
		}
		[XmlAttribute("text")]
		public string TextString
		{
			get { return this.textString_; }
			set { this.textString_ = value; }
		}
	}
}
