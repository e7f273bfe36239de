/*
 * Loads a per-level experience table from the RTS_GeneralNeedExpTable text asset when the
 * component wakes. Awake deserializes the XML into a DataEntity whose Datas array holds one
 * ExpEntity per Exp element under Exps, and GetDataSize and GetData read tableData_ afterwards.
 * Each row carries a level plus eight needExp and eight totalExp columns, all taken straight from
 * the XML.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class GeneralNeedExpTable : MonoBehaviour
{
    public GeneralNeedExpTable.DataEntity tableData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_GeneralNeedExpTable");
        // Load returns null when no such asset is found. Reading .text then throws, so tableData_
        // stays null.
        string xml = textAssetFile.text;

        XmlSerializer doc = new XmlSerializer(typeof(GeneralNeedExpTable.DataEntity));
        StringReader reader = new StringReader(xml);

        tableData_ = doc.Deserialize(reader) as GeneralNeedExpTable.DataEntity;
    }


    public int GetDataSize()
    {
        // Copies the list into a new array on each call. A table with no Exp rows returns 0, but
        // an unloaded one throws.
        return tableData_.Datas.Length;
    }

    public GeneralNeedExpTable.DataEntity GetData()
    {
        return tableData_;
    }
	
	[XmlRootAttribute("GeneralNeedExpList")]
	public class DataEntity
	{
		List<GeneralNeedExpTable.ExpEntity>	datas_ = new List<GeneralNeedExpTable.ExpEntity>();
		
		public DataEntity()
		{
			
		}
		[XmlArrayAttribute("Exps"), XmlArrayItem("Exp")]
        public GeneralNeedExpTable.ExpEntity[]		Datas
		{
            get { return datas_.ToArray(); }
            // Rows keep their XML order; nothing sorts them by level or rejects duplicate levels.
            set { datas_ = new List<GeneralNeedExpTable.ExpEntity>(value); }
		}
	}
	[XmlRootAttribute("Exp")]
	public class ExpEntity
	{
		int level_;
		int needExp1_;
		int needExp2_;
		int needExp3_;
		int needExp4_;
		int needExp5_;
		int needExp6_;
		int needExp7_;
		int needExp8_;
		int totalExp1_;
		int totalExp2_;
		int totalExp3_;
		int totalExp4_;
		int totalExp5_;
		int totalExp6_;
		int totalExp7_;
		int totalExp8_;
		public ExpEntity()
		{
		}
		/// <summary>
		/// Attributes are matched by name, so the interleaved declaration order from 8 down to 1
		/// does not affect which XML value lands in which field.
		/// </summary>
		[XmlAttribute("level")]
		public int Level
		{
			get { return this.level_; }
			set { this.level_ = value; }
		}
		/// <summary>
		/// needExp and totalExp values are stored independently, and no code here derives a total
		/// from the need values. A row with needExp8="100" and no totalExp8 attribute reads
		/// TotalExp8 as 0.
		/// </summary>
		[XmlAttribute("needExp8")]
		public int NeedExp8
		{
			get { return this.needExp8_; }
			set { this.needExp8_ = value; }
		}
		[XmlAttribute("totalExp8")]
		public int TotalExp8
		{
			get { return this.totalExp8_; }
			set { this.totalExp8_ = value; }
		}
		[XmlAttribute("needExp7")]
		public int NeedExp7
		{
			get { return this.needExp7_; }
			set { this.needExp7_ = value; }
		}
		[XmlAttribute("totalExp7")]
		public int TotalExp7
		{
			get { return this.totalExp7_; }
			set { this.totalExp7_ = value; }
		}
		[XmlAttribute("needExp6")]
		public int NeedExp6
		{
			get { return this.needExp6_; }
			set { this.needExp6_ = value; }
		}
		[XmlAttribute("totalExp6")]
		public int TotalExp6
		{
			get { return this.totalExp6_; }
			set { this.totalExp6_ = value; }
		}
		[XmlAttribute("needExp5")]
		public int NeedExp5
		{
			get { return this.needExp5_; }
			set { this.needExp5_ = value; }
		}
		[XmlAttribute("totalExp5")]
		public int TotalExp5
		{
			get { return this.totalExp5_; }
			set { this.totalExp5_ = value; }
		}
		[XmlAttribute("needExp4")]
		public int NeedExp4
		{
			get { return this.needExp4_; }
			set { this.needExp4_ = value; }
		}
		[XmlAttribute("totalExp4")]
		public int TotalExp4
		{
			get { return this.totalExp4_; }
			set { this.totalExp4_ = value; }
		}
		[XmlAttribute("needExp3")]
		public int NeedExp3
		{
			get { return this.needExp3_; }
			set { this.needExp3_ = value; }
		}
		[XmlAttribute("totalExp3")]
		public int TotalExp3
		{
			get { return this.totalExp3_; }
			set { this.totalExp3_ = value; }
		}
		[XmlAttribute("needExp2")]
		public int NeedExp2
		{
			get { return this.needExp2_; }
			set { this.needExp2_ = value; }
		}
		[XmlAttribute("totalExp2")]
		public int TotalExp2
		{
			get { return this.totalExp2_; }
			set { this.totalExp2_ = value; }
		}
		[XmlAttribute("needExp1")]
		public int NeedExp1
		{
			get { return this.needExp1_; }
			set { this.needExp1_ = value; }
		}
		[XmlAttribute("totalExp1")]
		public int TotalExp1
		{
			get { return this.totalExp1_; }
			set { this.totalExp1_ = value; }
		}
	}
}
