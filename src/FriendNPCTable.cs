/*
 * Loads friendly NPC rows from the RTS_FriendNpcTable text asset when the component wakes. Awake
 * deserializes the XML into a DataEntity whose Datas array holds one FriendEntity per Friend
 * element under Friends, and the getters then read tableData_. Ids such as generalId and item1Id
 * are kept as plain integers, and nothing here resolves them against other tables.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class FriendNPCTable : MonoBehaviour
{
    public FriendNPCTable.DataEntity tableData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_FriendNpcTable");
        string xml = textAssetFile.text;

        XmlSerializer doc = new XmlSerializer(typeof(FriendNPCTable.DataEntity));
        StringReader reader = new StringReader(xml);

        // Deserialize throws InvalidOperationException if the XML is malformed or an attribute
        // does not parse as an integer, which leaves tableData_ null.
        tableData_ = doc.Deserialize(reader) as FriendNPCTable.DataEntity;
    }

    public int GetDataSize()
    {
        // Each call builds a new array from the list just to read its length.
        return tableData_.Datas.Length;
    }

    public FriendNPCTable.DataEntity GetData()
    {
        // Returns the shared instance rather than a copy, so every caller sees the same rows.
        return tableData_;
    }
	
	[XmlRootAttribute("FriendNpcList")]
	public class DataEntity
	{
        List<FriendNPCTable.FriendEntity> datas_ = new List<FriendNPCTable.FriendEntity>();
		
		public DataEntity()
		{
			
		}
        [XmlArrayAttribute("Friends"), XmlArrayItem("Friend")]
        public FriendNPCTable.FriendEntity[] Datas
        {
            get { return datas_.ToArray(); }
            // The serializer assigns the finished array in one call, and the list keeps a copy of
            // it. With no Friends element, the list stays empty.
            set { datas_ = new List<FriendNPCTable.FriendEntity>(value); }
        }
	}
	[XmlRootAttribute("Friend")]
	public class FriendEntity
	{
		int id_;
		int generalId_;
		int grade_;
		int level_;
		int buildUp_;
		int troops_;
		int item1Id_;
		int item1BuildUp_;
		int item2Id_;
		int item2BuildUp_;
		int item3Id_;
		/// <summary>
		/// The three item slots are independent pairs of an id and a buildUp. A row that omits
		/// item3Id and item3BuildUp reads both as 0.
		/// </summary>
		int item3BuildUp_;
		int costMoney_;
		int costCash_;
		public FriendEntity()
		{
		}
		[XmlAttribute("id")]
		public int Id
		{
			get { return this.id_; }
			set { this.id_ = value; }
		}
		[XmlAttribute("generalId")]
		public int GeneralId
		{
			get { return this.generalId_; }
			set { this.generalId_ = value; }
		}
		[XmlAttribute("grade")]
		public int Grade
		{
			get { return this.grade_; }
			set { this.grade_ = value; }
		}
		[XmlAttribute("level")]
		public int Level
		{
			get { return this.level_; }
			set { this.level_ = value; }
		}
		[XmlAttribute("buildUp")]
		public int BuildUp
		{
			get { return this.buildUp_; }
			set { this.buildUp_ = value; }
		}
		[XmlAttribute("troops")]
		public int Troops
		{
			get { return this.troops_; }
			set { this.troops_ = value; }
		}
		[XmlAttribute("item1Id")]
		public int Item1Id
		{
			get { return this.item1Id_; }
			set { this.item1Id_ = value; }
		}
		[XmlAttribute("item1BuildUp")]
		public int Item1BuildUp
		{
			get { return this.item1BuildUp_; }
			set { this.item1BuildUp_ = value; }
		}
		[XmlAttribute("item2Id")]
		public int Item2Id
		{
			get { return this.item2Id_; }
			set { this.item2Id_ = value; }
		}
		[XmlAttribute("item2BuildUp")]
		public int Item2BuildUp
		{
			get { return this.item2BuildUp_; }
			set { this.item2BuildUp_ = value; }
		}
		[XmlAttribute("item3Id")]
		public int Item3Id
		{
			get { return this.item3Id_; }
			set { this.item3Id_ = value; }
		}
		[XmlAttribute("item3BuildUp")]
		public int Item3BuildUp
		{
			get { return this.item3BuildUp_; }
			set { this.item3BuildUp_ = value; }
		}
		[XmlAttribute("costMoney")]
		public int CostMoney
		{
			get { return this.costMoney_; }
			set { this.costMoney_ = value; }
		}
		[XmlAttribute("costCash")]
		public int CostCash
		{
			get { return this.costCash_; }
			set { this.costCash_ = value; }
		}
	}
}
