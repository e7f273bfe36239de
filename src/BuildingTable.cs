/*
 * Loads building rows from the RTS_BuildingTable text asset into memory when the component wakes.
 * Awake deserializes the XML into one DataEntity whose Datas array holds a BuildingEntity per
 * Building element inside Buildings, and the two getters read that object afterwards. Before Awake
 * runs, tableData_ is null: GetData returns null and GetDataSize throws.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class BuildingTable : MonoBehaviour
{
    public BuildingTable.DataEntity tableData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_BuildingTable");
        string xml = textAssetFile.text;

        XmlSerializer doc = new XmlSerializer(typeof(BuildingTable.DataEntity));
        StringReader reader = new StringReader(xml);

        // Deserialize throws InvalidOperationException when the XML is malformed or an attribute
        // such as hp is not a valid integer.
        tableData_ = doc.Deserialize(reader) as BuildingTable.DataEntity;
    }

    public int GetDataSize()
    {
        return tableData_.Datas.Length;
    }

    public BuildingTable.DataEntity GetData()
    {
        return tableData_;
    }
	
	[XmlRootAttribute("BuildingList")]
	public class DataEntity
	{
        List<BuildingTable.BuildingEntity> datas_ = new List<BuildingTable.BuildingEntity>();
		
		public DataEntity()
		{
			
		}
        [XmlArrayAttribute("Buildings"), XmlArrayItem("Building")]
        public BuildingTable.BuildingEntity[] Datas
        {
            get { return datas_.ToArray(); }
            // Copies the deserialized array into a new list. When the Buildings element is absent,
            // the setter is not called and the list stays empty.
            set { datas_ = new List<BuildingTable.BuildingEntity>(value); }
        }
	}
	[XmlRootAttribute("Building")]
	public class BuildingEntity
	{
		int id_;
		int type_;
		int hp_;
		int supply_;
		int attackPoint_;
		int meleDefensePoint_;
		int rangeDefensePoint_;
		/// <summary>
		/// attackSpeed is the one float column and is parsed culture-invariantly, so "0.8" reads as
		/// 0.8 on any locale. Attributes missing from a row stay 0.
		/// </summary>
		float attackSpeed_;
		public BuildingEntity()
		{
		}
		[XmlAttribute("id")]
		public int Id
		{
			get { return this.id_; }
			set { this.id_ = value; }
		}
		[XmlAttribute("type")]
		public int Type
		{
			get { return this.type_; }
			set { this.type_ = value; }
		}
		[XmlAttribute("hp")]
		public int Hp
		{
			get { return this.hp_; }
			set { this.hp_ = value; }
		}
		[XmlAttribute("supply")]
		public int Supply
		{
			get { return this.supply_; }
			set { this.supply_ = value; }
		}
		[XmlAttribute("attackPoint")]
		public int AttackPoint
		{
			get { return this.attackPoint_; }
			set { this.attackPoint_ = value; }
		}
		[XmlAttribute("meleDefensePoint")]
		public int MeleDefensePoint
		{
			get { return this.meleDefensePoint_; }
			set { this.meleDefensePoint_ = value; }
		}
		[XmlAttribute("rangeDefensePoint")]
		public int RangeDefensePoint
		{
			get { return this.rangeDefensePoint_; }
			set { this.rangeDefensePoint_ = value; }
		}
		[XmlAttribute("attackSpeed")]
		public float AttackSpeed
		{
			get { return this.attackSpeed_; }
			set { this.attackSpeed_ = value; }
		}
	}
}
