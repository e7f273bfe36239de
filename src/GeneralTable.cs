/*
 * Loads the general records from the RTS_GeneralTable text resource when the component wakes,
 * turning the XML into a DataEntity whose Generals array holds one GeneralEntity per General
 * element, in document order. Other code reads the result through GetData or GetDataSize. Both
 * need Awake to have run first, because until then generalData_ is null and GetDataSize throws a
 * NullReferenceException. The nested classes only tell XmlSerializer how element and attribute
 * names map onto properties, so the data file and the attribute strings here must stay in step.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

////////////////////////////////////////////////////////////
// GeneralTable XMLデータ格納用スクリプト
////////////////////////////////////////////////////////////
public class GeneralTable : MonoBehaviour
{
    //データ読み込みバスを指定して下さい
    public DataEntity generalData_ = null;

    // UnityのMonoBehaviour.
    void Awake()
    {
        // XMLファイルのデータを取り出し、デシリアライズを行いデータを格納する.
        TextAsset textAsset = Resources.Load("RTS_GeneralTable") as TextAsset;
        // Resources.Load returns null when no resource of that name exists under a Resources
        // folder, and the as cast also gives null for an asset that is not a TextAsset, so either
        // case throws a NullReferenceException here and the table stays unloaded.
        string tmpXMLDataString = textAsset.text;
        // The serializer reflects over DataEntity and GeneralEntity; the text's root element has
        // to be GeneralList, as set by XmlRoot, or Deserialize throws an
        // InvalidOperationException.
        XmlSerializer xmlSerial = new XmlSerializer(typeof(DataEntity));
        StringReader sr = new StringReader(tmpXMLDataString);
        // Malformed XML or an int attribute whose text does not parse makes Deserialize throw an
        // InvalidOperationException, so Awake stops before this assignment and the field keeps its
        // earlier value.
        generalData_ = xmlSerial.Deserialize(sr) as DataEntity;
    }

    // データサイズの取得.
    public int GetDataSize() { return generalData_.Generals.Length; }

    // データの取得.
    public DataEntity GetData() { return generalData_; }

    /// <summary>
    /// XMLファイル定義.
    /// </summary>
    // Rootノード.
    [XmlRoot(ElementName = "GeneralList")]
    public class DataEntity
    {
        // Tableノード.
        private List<GeneralEntity> generals_ = new List<GeneralEntity>();

        // Node[Generals].
        [XmlArray("Generals")]
        [XmlArrayItem("General")]
        public GeneralEntity[] Generals
        {
            // The serializer hands the parsed General elements over as one array, and the list
            // copies it; assigning null here would throw ArgumentNullException from the List
            // constructor.
            set { this.generals_ = new List<GeneralEntity>(value); }
            // ToArray builds a new array on every read, so replacing a slot in the returned array
            // does not change the table, though the GeneralEntity objects themselves are shared;
            // GetDataSize pays for one such copy per call.
            get { return this.generals_.ToArray(); }
        }
    };

    // Class[xxxxList] XML定義
    [XmlRoot(ElementName = "General")]
    public class GeneralEntity
    {
        // Attribute[id]
        private int id_;
        /// <summary>
        /// Inside DataEntity each record's element name comes from XmlArrayItem("General"), so the
        /// XmlRoot on GeneralEntity only matters if it is deserialized on its own; an attribute
        /// left out of a General element keeps 0 for ints and null for strings, and attributes not
        /// mapped here are ignored.
        /// </summary>
        [XmlAttribute("id")]
        public int Id
        {
            set { this.id_ = value; }
            get { return this.id_; }
        }

        // Attribute[year]
        private int year_;
        [XmlAttribute("year")]
        public int Year
        {
            set { this.year_ = value; }
            get { return this.year_; }
        }

        // Attribute[sex]
        private int sex_;
        [XmlAttribute("sex")]
        public int Sex
        {
            set { this.sex_ = value; }
            get { return this.sex_; }
        }

        // Attribute[nickName]
        private string nickName_;
        [XmlAttribute("nickName")]
        public string NickName
        {
            set { this.nickName_ = value; }
            get { return this.nickName_; }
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

        // Attribute[maxGrade]
        private int maxGrade_;
        [XmlAttribute("maxGrade")]
        public int MaxGrade
        {
            set { this.maxGrade_ = value; }
            get { return this.maxGrade_; }
        }

        //Attribute[category_]
        private int category_;
        [XmlAttribute("category")]
        public int Category
        {
            set { this.category_ = value; }
            get { return this.category_; }
        }

        // Attribute[nation]
        private int nation_;
        [XmlAttribute("nation")]
        public int Nation
        {
            set { this.nation_ = value; }
            get { return this.nation_; }
        }

        // Attribute[class1]
        private int class1_;
        [XmlAttribute("class1")]
        public int Class1
        {
            set { this.class1_ = value; }
            get { return this.class1_; }
        }

        // Attribute[class2]
        private int class2_;
        [XmlAttribute("class2")]
        public int Class2
        {
            set { this.class2_ = value; }
            get { return this.class2_; }
        }

        // Attribute[cost]
        private int cost_;
        [XmlAttribute("cost")]
        public int Cost
        {
            set { this.cost_ = value; }
            get { return this.cost_; }
        }
        // Attribute[skill1]
        private int skill1_;
        /// <summary>
        /// The strings s1 and cs1 are what must match the data file, not the property names; a
        /// property can be renamed freely, but changing the string makes the serializer skip the
        /// file's attribute and leaves the value at 0.
        /// </summary>
        [XmlAttribute("s1")]
        public int Skill1
        {
            set { this.skill1_ = value; }
            get { return this.skill1_; }
        }

        // Attribute[activeSkill1]
        private int activeSkill1_;
        [XmlAttribute("cs1")]
        public int ActiveSkill1
        {
            set { this.activeSkill1_ = value; }
            get { return this.activeSkill1_; }
        }

        // Attribute[LeadershipEvaluation]
        private int leadershipEvaluation_;
        /// <summary>
        /// a1 to a5 fill the five evaluation values in this order, and ItemSetTable and ItemTable
        /// map the same five attribute names to properties with the same names.
        /// </summary>
        [XmlAttribute("a1")]
        public int LeadershipValue
        {
            set { this.leadershipEvaluation_ = value; }
            get { return this.leadershipEvaluation_; }
        }

        // Attribute[ForceEvaluation]
        private int forceEvaluation_;
        [XmlAttribute("a2")]
        public int ForceValue
        {
            set { this.forceEvaluation_ = value; }
            get { return this.forceEvaluation_; }
        }

        // Attribute[IntEvaluation]
        private int intellectEvaluation_;
        [XmlAttribute("a3")]
        public int IntellectValue
        {
            set { this.intellectEvaluation_ = value; }
            get { return this.intellectEvaluation_; }
        }

        // Attribute[PoliticsEvaluation]
        private int politicsEvaluation_;
        [XmlAttribute("a4")]
        public int PoliticsValue
        {
            set { this.politicsEvaluation_ = value; }
            get { return this.politicsEvaluation_; }
        }

        // Attribute[AttractionEvaluation]
        private int attractionEvaluation_;
        [XmlAttribute("a5")]
        public int AttractionValue
        {
            set { this.attractionEvaluation_ = value; }
            get { return this.attractionEvaluation_; }
        }

        // Attribute[price]
        private int price_;
        [XmlAttribute("price")]
        public int Price
        {
            set { this.price_ = value; }
            get { return this.price_; }
        }

        // Attribute[exp]
        private int exp_;
        [XmlAttribute("exp")]
        public int Exp
        {
            set { this.exp_ = value; }
            get { return this.exp_; }
        }

        // Attribute[Resource]
        private string resource_;
        /// <summary>
        /// Resource and IconResource are kept as the raw attribute text, with no check that an
        /// asset exists; a missing attribute leaves them null.
        /// </summary>
        [XmlAttribute("resource")]
        public string Resource
        {
            set { this.resource_ = value; }
            get { return this.resource_; }
        }

        // Attribute[iconResource]
        private string iconResource_;
        [XmlAttribute("iconResource")]
        public string IconResource
        {
            set { this.iconResource_ = value; }
            get { return this.iconResource_; }
        }

        // Attribute[dungeon]
        private int dungeonFlag_;
        /// <summary>
        /// Any integer in the data is accepted, since nothing here limits Dungeon to particular
        /// values.
        /// </summary>
        [XmlAttribute("dungeon")]
        public int Dungeon
        {
            set { this.dungeonFlag_ = value; }
            get { return this.dungeonFlag_; }
        }


    }
}
