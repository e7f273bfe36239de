/*
 * Loads the RTS_GrowUpSpendMoneyTable text resource on Awake and deserializes it into rows made of
 * a level and eight spendMoney integers, kept in document order. The XML root must be
 * GeneralGiveExpList, with the rows as Exp elements inside Exps, whatever the class names here
 * say. GetData and GetDataSize read the stored table and throw a NullReferenceException if called
 * before Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

////////////////////////////////////////////////////////////
// GrowUpSpendMoneyTable XMLデータ格納用スクリプト
////////////////////////////////////////////////////////////
public class GrowUpSpendMoneyTable : MonoBehaviour
{
    //データ読み込みバスを指定して下さい
    public DataEntity tableData_ = null;

    // UnityのMonoBehaviour.
    void Awake()
    {
        // XMLファイルのデータを取り出し、デシリアライズを行いデータを格納する.
        TextAsset textAsset = Resources.Load("RTS_GrowUpSpendMoneyTable") as TextAsset;
        // A missing resource, or one that is not a TextAsset, leaves textAsset null and throws
        // here.
        string tmpXMLDataString = textAsset.text;
        XmlSerializer xmlSerial = new XmlSerializer(typeof(DataEntity));
        StringReader sr = new StringReader(tmpXMLDataString);
        // Malformed XML, a different root element or a non-integer attribute makes Deserialize
        // throw an InvalidOperationException, leaving tableData_ as it was.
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
    [XmlRoot(ElementName = "GeneralGiveExpList")]
    public class DataEntity
    {
        // Tableノード.
        private List<ExpEntity> datas_ = new List<ExpEntity>();

        // Node[Exps].
        [XmlArray("Exps")]
        [XmlArrayItem("Exp")]
        public ExpEntity[] Datas
        {
            // Rows are kept exactly as read: nothing sorts them by level or rejects a repeated
            // level, so a lookup by level has to search the array.
            set{ this.datas_ = new List<ExpEntity>(value);}
            // Each read returns a fresh copy of the array, including the one made by GetDataSize
            // just to take its Length.
            get { return this.datas_.ToArray(); }
        }
    };

    // Class[xxxxList] XML定義
    [XmlRoot(ElementName = "Exp")]
    public class ExpEntity
    {
        // Attribute[level]
        private int level_;
        /// <summary>
        /// Level is an ordinary attribute, not a key, and a row without it reads as level 0; the
        /// same goes for any absent spendMoney column.
        /// </summary>
        [XmlAttribute("level")]
        public int Level
        {
            set { this.level_ = value; }
            get { return this.level_; }
        }

        // Attribute[spendMoney1]
        private int spendMoney1_;
        [XmlAttribute("spendMoney1")]
        public int SpendMoney1
        {
            set { this.spendMoney1_ = value; }
            get { return this.spendMoney1_; }
        }

        // Attribute[spendMoney2]
        private int spendMoney2_;
        [XmlAttribute("spendMoney2")]
        public int SpendMoney2
        {
            set { this.spendMoney2_ = value; }
            get { return this.spendMoney2_; }
        }

        // Attribute[spendMoney3]
        private int spendMoney3_;
        [XmlAttribute("spendMoney3")]
        public int SpendMoney3
        {
            set { this.spendMoney3_ = value; }
            get { return this.spendMoney3_; }
        }

        // Attribute[spendMoney4]
        private int spendMoney4_;
        [XmlAttribute("spendMoney4")]
        public int SpendMoney4
        {
            set { this.spendMoney4_ = value; }
            get { return this.spendMoney4_; }
        }

        // Attribute[spendMoney5]
        private int spendMoney5_;
        [XmlAttribute("spendMoney5")]
        public int SpendMoney5
        {
            set { this.spendMoney5_ = value; }
            get { return this.spendMoney5_; }
        }

        // Attribute[spendMoney6]
        private int spendMoney6_;
        [XmlAttribute("spendMoney6")]
        public int SpendMoney6
        {
            set { this.spendMoney6_ = value; }
            get { return this.spendMoney6_; }
        }

        // Attribute[spendMoney7]
        private int spendMoney7_;
        [XmlAttribute("spendMoney7")]
        public int SpendMoney7
        {
            set { this.spendMoney7_ = value; }
            get { return this.spendMoney7_; }
        }

        // Attribute[spendMoney8]
        private int spendMoney8_;
        [XmlAttribute("spendMoney8")]
        public int SpendMoney8
        {
            set { this.spendMoney8_ = value; }
            get { return this.spendMoney8_; }
        }
    }
}
