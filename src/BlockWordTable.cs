/*
 * Loads a list of strings from the BlockWordTable text asset when the component wakes.
 * XmlSerializer maps each Text element's String attribute to one WordEntity, and GetDataSize and
 * GetData read the result only after Awake has filled wordData_.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class BlockWordTable : MonoBehaviour 
{
	public BlockWordTable.DataEntity wordData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("BlockWordTable");
        string xml = textAssetFile.text;

        XmlSerializer doc = new XmlSerializer(typeof(BlockWordTable.DataEntity));
        StringReader reader = new StringReader(xml);

        wordData_ = doc.Deserialize(reader) as BlockWordTable.DataEntity;
    }

    // Update is called once per frame
    void Update () 
    {

    }

    public	int		GetDataSize()
    {
        // Copies the list to an array just to count it. A BlockWord element with no Text items
        // gives 0.
        return wordData_.Words.Length;
    }

    public BlockWordTable.DataEntity	GetData()
    {
        return wordData_;
    }

	[XmlRootAttribute("BlockWordList")]
	public class DataEntity
	{
		List<BlockWordTable.WordEntity> words_ = new List<BlockWordTable.WordEntity>();
		
		public DataEntity()
		{
			
		}
		[XmlArrayAttribute("BlockWord"), XmlArrayItem("Text")]
		public BlockWordTable.WordEntity[] Words
		{
			get { return words_.ToArray(); }
			set { words_ = new List<BlockWordTable.WordEntity>(value); }
		}
	}
    [XmlRootAttribute("Text")]
    public class WordEntity
    {
        string wordString_;

        public WordEntity()
        {

        }
        /// <summary>
        /// A Text element without a String attribute yields a WordEntity whose WordString is null.
        /// </summary>
        [XmlAttribute("String")]
        public string WordString
        {
            get { return this.wordString_; }
            set { this.wordString_ = value; }
        }
    }

    
}
