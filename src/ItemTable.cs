/*
 * Loads item definitions from the RTS_ItemTable text resource on Awake. Each Item element becomes
 * an ItemEntity with an id, a type, a name and grade, ids pointing elsewhere (general, set, skill,
 * effect), five a1 to a5 values, a price and an icon index. The XML root must be ItemList, with
 * Item elements under Items. GetData and GetDataSize return the stored table and need Awake to
 * have run first, since before that tableData_ is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

////////////////////////////////////////////////////////////
// ItemTable XMLデータ格納用スクリプト
////////////////////////////////////////////////////////////
public class ItemTable : MonoBehaviour
{
    //データ読み込みバスを指定して下さい
    public DataEntity tableData_ = null;

    // UnityのMonoBehaviour.
    void Awake()
    {
        // XMLファイルのデータを取り出し、デシリアライズを行いデータを格納する.
        TextAsset textAsset = Resources.Load("RTS_ItemTable") as TextAsset;
        // A resource that is absent, or that is not a TextAsset, gives a null textAsset and a
        // NullReferenceException here.
        string tmpXMLDataString = textAsset.text;
        XmlSerializer xmlSerial = new XmlSerializer(typeof(DataEntity));
        StringReader sr = new StringReader(tmpXMLDataString);
        // Deserialize throws an InvalidOperationException for malformed XML, a root other than
        // ItemList, or int attributes that do not parse, so no partial table is stored.
        tableData_ = xmlSerial.Deserialize(sr) as DataEntity;
    }

    // データサイズの取得.
    public int GetDataSize() { return tableData_.Datas.Length; }

    // データの取得.
    public DataEntity GetData() { return tableData_; }

    /// <summary>
    /// XMLファイル定義.
    /// </summary>
    // Rootノード.
    [XmlRoot(ElementName = "ItemList")]
    public class DataEntity
    {
        // Tableノード.
        private List<ItemEntity> datas_ = new List<ItemEntity>();

        // Node[Items].
        [XmlArray("Items")]
        [XmlArrayItem("Item")]
        public ItemEntity[] Datas
        {
            // The parsed Item elements are copied into the list in document order; duplicates stay
            // in, and a lookup by Id has to search.
            set { this.datas_ = new List<ItemEntity>(value); }
            // Every read allocates a new array, so callers that loop should fetch Datas once
            // rather than on each iteration.
            get { return this.datas_.ToArray(); }
        }
    };

    // Class[xxxxList] XML定義
    [XmlRoot(ElementName = "Item")]
    public class ItemEntity
    {
        // Attribute[id]
        private int id_;
        [XmlAttribute("id")]
        public int Id
        {
            set { this.id_ = value; }
            get { return this.id_; }
        }

        // Attribute[itemType]
        private int itemType_;
        [XmlAttribute("itemType")]
        public int ItemType
        {
            set { this.itemType_ = value; }
            get { return this.itemType_; }
        }

        // Attribute[name]
        private string name_;
        [XmlAttribute("name")]
        public string Name
        {
            set { this.name_ = value; }
            get { return this.name_; }
        }

        // Attribute[grade]
        private int grade_;
        [XmlAttribute("grade")]
        public int Grade
        {
            set { this.grade_ = value; }
            get { return this.grade_; }
        }

        // Attribute[useGeneralId]
        private int useGeneralId_;
        /// <summary>
        /// UseGeneralId and SetId are stored as read; nothing here resolves them against the other
        /// tables, and an absent attribute reads as 0.
        /// </summary>
        [XmlAttribute("useGeneralId")]
        public int UseGeneralId
        {
            set { this.useGeneralId_ = value; }
            get { return this.useGeneralId_; }
        }

        // Attribute[setId]
        private int setId_;
        [XmlAttribute("setId")]
        public int SetId
        {
            set { this.setId_ = value; }
            get { return this.setId_; }
        }

        // Attribute[skill]
        private int skillId_;
        /// <summary>
        /// The data file's attribute is skill, and only that string matters when matching; the
        /// property name can change without touching the data.
        /// </summary>
        [XmlAttribute("skill")]
        public int Skill
        {
            set { this.skillId_ = value; }
            get { return this.skillId_; }
        }

        // Attribute[LeadershipValue]
        private int leadershipValue_;
        [XmlAttribute("a1")]
        public int LeadershipValue
        {
            set { this.leadershipValue_ = value; }
            get { return this.leadershipValue_; }
        }

        // Attribute[ForceValue]
        private int forceValue_;
        [XmlAttribute("a2")]
        public int ForceValue
        {
            set { this.forceValue_ = value; }
            get { return this.forceValue_; }
        }

        // Attribute[IntellectValue]
        private int intellectValue_;
        [XmlAttribute("a3")]
        public int IntellectValue
        {
            set { this.intellectValue_= value; }
            get { return this.intellectValue_; }
        }

        // Attribute[PoliticsValue]
        private int politicsValue_;
        [XmlAttribute("a4")]
        public int PoliticsValue
        {
            set { this.politicsValue_ = value; }
            get { return this.politicsValue_; }
        }

        // Attribute[AttractionValue]
        private int attractionValue_;
        [XmlAttribute("a5")]
        public int AttractionValue
        {
            set { this.attractionValue_ = value; }
            get { return this.attractionValue_; }
        }
        
        // Attribute[price]
        private int price_;
        [XmlAttribute("price")]
        public int Price
        {
            set { this.price_ = value; }
            get { return this.price_; }
        }

        // Attribute[iconIndex]
        private string iconIndex_;
        /// <summary>
        /// IconIndex is kept as text rather than parsed, so a value such as 007 keeps its leading
        /// zeros and is not checked to be numeric.
        /// </summary>
        [XmlAttribute("iconIndex")]
        public string IconIndex
        {
            set { this.iconIndex_ = value; }
            get { return this.iconIndex_; }
        }
        // Attribute[itemEffect]
        private int itemEffectId_;
        /// <summary>
        /// itemEffect is parsed as an int, so a non-numeric value fails the whole load instead of
        /// just this item.
        /// </summary>
        [XmlAttribute("itemEffect")]
        public int ItemEffect
        {
            set { this.itemEffectId_ = value; }
            get { return this.itemEffectId_; }
        }
    }
}
