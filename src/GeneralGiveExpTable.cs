/*
 * Loads a per-level table from the RTS_GeneralGiveExpTable text asset when the component wakes.
 * Awake deserializes the XML into a DataEntity whose Datas array holds one ExpEntity per Exp
 * element under Exps, each with a level and eight giveExp columns. The getters read tableData_
 * only after that.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class GeneralGiveExpTable : MonoBehaviour 
{
    public GeneralGiveExpTable.DataEntity tableData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_GeneralGiveExpTable");
        string xml = textAssetFile.text;

        XmlSerializer doc = new XmlSerializer(typeof(GeneralGiveExpTable.DataEntity));
        StringReader reader = new StringReader(xml);

        // Malformed XML or a non-integer attribute throws InvalidOperationException here, so
        // tableData_ stays null.
        tableData_ = doc.Deserialize(reader) as GeneralGiveExpTable.DataEntity;
    }


    public int GetDataSize()
    {
        return tableData_.Datas.Length;
    }

    public GeneralGiveExpTable.DataEntity GetData()
    {
        return tableData_;
    }
	
	[XmlRootAttribute("GeneralGiveExpList")]
	public class DataEntity
	{
        List<GeneralGiveExpTable.ExpEntity> datas_ = new List<GeneralGiveExpTable.ExpEntity>();
		
		public DataEntity()
		{
			
		}
		[XmlArrayAttribute("Exps"), XmlArrayItem("Exp")]
        public GeneralGiveExpTable.ExpEntity[] Datas
		{
            get { return datas_.ToArray(); }
            // Rows are kept in XML order. Nothing sorts them by level or checks for duplicate
            // levels, so finding a level means scanning Datas.
            set { datas_ = new List<GeneralGiveExpTable.ExpEntity>(value); }
		}
	}
	[XmlRootAttribute("Exp")]
	public class ExpEntity
	{
		int level_;
		int giveExp1_;
		int giveExp2_;
		int giveExp3_;
		int giveExp4_;
		int giveExp5_;
		int giveExp6_;
		int giveExp7_;
		int giveExp8_;
		public ExpEntity()
		{
		}
		[XmlAttribute("level")]
		public int Level
		{
			get { return this.level_; }
			set { this.level_ = value; }
		}
		/// <summary>
		/// Properties are declared from 8 down to 1, but attributes are matched by name, so the
		/// order here or in the XML has no effect on reading. An omitted giveExp column reads as 0.
		/// </summary>
		[XmlAttribute("giveExp8")]
		public int GiveExp8
		{
			get { return this.giveExp8_; }
			set { this.giveExp8_ = value; }
		}
		[XmlAttribute("giveExp7")]
		public int GiveExp7
		{
			get { return this.giveExp7_; }
			set { this.giveExp7_ = value; }
		}
		[XmlAttribute("giveExp6")]
		public int GiveExp6
		{
			get { return this.giveExp6_; }
			set { this.giveExp6_ = value; }
		}
		[XmlAttribute("giveExp5")]
		public int GiveExp5
		{
			get { return this.giveExp5_; }
			set { this.giveExp5_ = value; }
		}
		[XmlAttribute("giveExp4")]
		public int GiveExp4
		{
			get { return this.giveExp4_; }
			set { this.giveExp4_ = value; }
		}
		[XmlAttribute("giveExp3")]
		public int GiveExp3
		{
			get { return this.giveExp3_; }
			set { this.giveExp3_ = value; }
		}
		[XmlAttribute("giveExp2")]
		public int GiveExp2
		{
			get { return this.giveExp2_; }
			set { this.giveExp2_ = value; }
		}
		[XmlAttribute("giveExp1")]
		public int GiveExp1
		{
			get { return this.giveExp1_; }
			set { this.giveExp1_ = value; }
		}
	}
}
