/*
 * Loads castle rows from the RTS_CastleTable text asset when the component wakes. Awake turns the
 * XML into one DataEntity whose Castles array holds a CastleEntity per Castle element, with each
 * field read from the attribute of the same name. GetDataSize and GetData then read castleData_.
 * Rows are stored as read, with no lookup by id and no check that the nearCastle values match any
 * row's id.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class CastleTable : MonoBehaviour
{
	public	CastleTable.DataEntity		castleData_ ;

	void Awake()
	{
		// XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_CastleTable");
		// If the asset is not found, Load returns null and this line throws. castleData_ then
		// stays null, and later getter calls fail.
		string xml = textAssetFile.text;
		
		XmlSerializer      doc    = new XmlSerializer(typeof(CastleTable.DataEntity));
		StringReader       reader = new StringReader(xml);

		castleData_ =   doc.Deserialize(reader) as CastleTable.DataEntity;
	}

    public int GetDataSize()
    {
        // ToArray copies the list on every call, so each count walks all rows.
        return castleData_.Castles.Length;
    }

    public CastleTable.DataEntity GetData()
    {
        return castleData_;
    }
	
	[XmlRootAttribute("CastleList")]
	public class DataEntity
	{
		List<CastleTable.CastleEntity>	castles_ = new List<CastleTable.CastleEntity>();
		
		public DataEntity()
		{
			
		}
		[XmlArrayAttribute("Castles"), XmlArrayItem("Castle")]
		public CastleTable.CastleEntity[]	Castles
		{
			get { return castles_.ToArray(); }
            // Code that assigns Castles directly gets a copy, so later edits to its own array do
            // not reach the table.
            set { castles_ = new List<CastleTable.CastleEntity>(value); }
		}
	}
	[XmlRootAttribute("Castle")]
	public class CastleEntity
	{
		int id_;
		string name_;
		int stateRegion_;
		int size_;
		int capital_;
		int topography1_;
		int topography2_;
		int topography3_;
		int nearCastle1_;
		int nearCastle2_;
		int nearCastle3_;
		int nearCastle4_;
		/// <summary>
		/// An omitted nearCastle or topography attribute reads as 0. For a row that gives only
		/// nearCastle1 and nearCastle2, NearCastle3 to NearCastle5 return 0.
		/// </summary>
		int nearCastle5_;
		public CastleEntity()
		{
		}
		[XmlAttribute("id")]
		public int Id
		{
            get { return this.id_; }
			set { this.id_ = value; }
		}
		[XmlAttribute("name")]
		public string Name
		{
            get { return this.name_; }
			set { this.name_ = value; }
		}
		[XmlAttribute("stateRegion")]
		public int StateRegion
		{
            get { return this.stateRegion_; }
			set { this.stateRegion_ = value; }
		}
		[XmlAttribute("size")]
		public int Size
		{
            get { return this.size_; }
			set { this.size_ = value; }
		}
		[XmlAttribute("capital")]
		public int Capital
		{
            get { return this.capital_; }
			set { this.capital_ = value; }
		}
		[XmlAttribute("topography1")]
		public int Topography1
		{
            get { return this.topography1_; }
			set { this.topography1_ = value; }
		}
		[XmlAttribute("topography2")]
		public int Topography2
		{
            get { return this.topography2_; }
			set { this.topography2_ = value; }
		}
		[XmlAttribute("topography3")]
		public int Topography3
		{
            get { return this.topography3_; }
			set { this.topography3_ = value; }
		}
		[XmlAttribute("nearCastle1")]
		public int NearCastle1
		{
            get { return this.nearCastle1_; }
			set { this.nearCastle1_ = value; }
		}
		[XmlAttribute("nearCastle2")]
		public int NearCastle2
		{
            get { return this.nearCastle2_; }
			set { this.nearCastle2_ = value; }
		}
		[XmlAttribute("nearCastle3")]
		public int NearCastle3
		{
            get { return this.nearCastle3_; }
			set { this.nearCastle3_ = value; }
		}
		[XmlAttribute("nearCastle4")]
		public int NearCastle4
		{
            get { return this.nearCastle4_; }
			set { this.nearCastle4_ = value; }
		}
		[XmlAttribute("nearCastle5")]
		public int NearCastle5
		{
            get { return this.nearCastle5_; }
			set { this.nearCastle5_ = value; }
		}
	}
}
