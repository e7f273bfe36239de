/*
 * Loads set definitions from the RTS_ItemSetTable text resource on Awake. Each ItemSet element
 * becomes an ItemEntity holding an id, a name, a grade, three item ids and five a1 to a5 values,
 * kept in document order. The XML root must be ItemSetList, with ItemSet elements under ItemSets.
 * Other code reads the table through GetData or GetDataSize, and both need Awake to have run
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

////////////////////////////////////////////////////////////
// ItemSetTable XMLデータ格納用スクリプト
////////////////////////////////////////////////////////////
public class ItemSetTable : MonoBehaviour
{
    //データ読み込みバスを指定して下さい
    public DataEntity tableData_ = null;

    // UnityのMonoBehaviour.
    void Awake()
    {
        // XMLファイルのデータを取り出し、デシリアライズを行いデータを格納する.
        TextAsset textAsset = Resources.Load("RTS_ItemSetTable") as TextAsset;
        // If the resource is missing or is not a TextAsset, textAsset is null and this line throws
        // a NullReferenceException.
        string tmpXMLDataString = textAsset.text;
        XmlSerializer xmlSerial = new XmlSerializer(typeof(DataEntity));
        StringReader sr = new StringReader(tmpXMLDataString);
        // Bad XML, a different root element or an unparsable int makes Deserialize throw an
        // InvalidOperationException before tableData_ changes.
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
    [XmlRoot(ElementName = "ItemSetList")]
    public class DataEntity
    {
        // Tableノード.
        private List<ItemEntity> datas_ = new List<ItemEntity>();

        // Node[ItemSets].
        [XmlArray("ItemSets")]
        [XmlArrayItem("ItemSet")]
        public ItemEntity[] Datas
        {
            // The parsed array is copied into the list, so no duplicate or id check happens here
            // and sets with the same Id are all kept.
            set { this.datas_ = new List<ItemEntity>(value); }
            // ToArray copies the list on every call, so changes to the returned array's slots are
            // not stored back.
            get { return this.datas_.ToArray(); }
        }
    };

    // Class[xxxxList] XML定義
    [XmlRoot(ElementName = "ItemSet")]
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

        // Attribute[armsItemId]
        private int item1_;
        /// <summary>
        /// ArmsItemId, ShieldItemId and VehicleItemId are plain ints; nothing here checks them
        /// against an Id in the ItemTable data, and an absent attribute reads as 0.
        /// </summary>
        [XmlAttribute("armsItemId")]
        public int ArmsItemId
        {
            set { this.item1_ = value; }
            get { return this.item1_; }
        }

        // Attribute[shieldItemId]
        private int item2_;
        [XmlAttribute("shieldItemId")]
        public int ShieldItemId
        {
            set { this.item2_ = value; }
            get { return this.item2_; }
        }

        // Attribute[vehicleItemId]
        private int item3_;
        [XmlAttribute("vehicleItemId")]
        public int VehicleItemId
        {
            set { this.item3_ = value; }
            get { return this.item3_; }
        }

        // Attribute[LeadershipValue]
        private int leadershipValue_;
        /// <summary>
        /// a1 to a5 use the same attribute names and order as the five values in GeneralTable and
        /// ItemTable.
        /// </summary>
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
        
    }
}
