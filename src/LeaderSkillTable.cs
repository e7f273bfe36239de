/*
 * Loads leader skill definitions from the RTS_LeaderSkillTable text resource on Awake, keeping
 * them in document order. Each LeaderSkill element carries use conditions (useCategoty, useNation,
 * useClass and the troops values), a run of apply and applay integers, an effect direction and
 * type, five per-level float values and a description. The XML root must be LeaderSkillList, with
 * LeaderSkill elements under LeaderSkills. GetData and GetDataSize return the stored table and
 * throw if called before Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

////////////////////////////////////////////////////////////
// LeaderSkillTable XMLデータ格納用スクリプト
////////////////////////////////////////////////////////////
public class LeaderSkillTable : MonoBehaviour
{
    //データ読み込みバスを指定して下さい
    public DataEntity tableData_ = null;

    // UnityのMonoBehaviour.
    void Awake()
    {
        // XMLファイルのデータを取り出し、デシリアライズを行いデータを格納する.
        TextAsset textAsset = Resources.Load("RTS_LeaderSkillTable") as TextAsset;
        // A missing resource, or one of another asset type, leaves textAsset null and throws a
        // NullReferenceException here.
        string tmpXMLDataString = textAsset.text;
        XmlSerializer xmlSerial = new XmlSerializer(typeof(DataEntity));
        StringReader sr = new StringReader(tmpXMLDataString);
        // Deserialize throws an InvalidOperationException on malformed XML, a different root or a
        // number it cannot parse, including the float level values, so one bad value stops the
        // whole table from loading.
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
    [XmlRoot(ElementName = "LeaderSkillList")]
    public class DataEntity
    {
        // Tableノード.
        private List<LeaderSkillEntity> datas_ = new List<LeaderSkillEntity>();

        // Node[LeaderSkills].
        [XmlArray("LeaderSkills")]
        [XmlArrayItem("LeaderSkill")]
        public LeaderSkillEntity[] Datas
        {
            // The parsed array is copied into the list as is, with no ordering by Id and no
            // removal of duplicates.
            set { this.datas_ = new List<LeaderSkillEntity>(value); }
            // ToArray builds a new array on each read, so GetDataSize and every Datas access
            // allocate.
            get { return this.datas_.ToArray(); }
        }
    };

    // Class[xxxxList] XML定義
    [XmlRoot(ElementName = "LeaderSkill")]
    public class LeaderSkillEntity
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

        // Attribute[useCategoty_]
        private int useCategoty_;
        /// <summary>
        /// The serializer matches attribute names character for character, so the data file must
        /// spell useCategoty exactly as written here; any other spelling is ignored and the value
        /// stays 0.
        /// </summary>
        [XmlAttribute("useCategoty")]
        public int UseCategoty
        {
            set { this.useCategoty_ = value; }
            get { return this.useCategoty_; }
        }

        // Attribute[useNation_]
        private int useNation_;
        [XmlAttribute("useNation")]
        public int UseNation
        {
            set { this.useNation_ = value; }
            get { return this.useNation_; }
        }

        // Attribute[useClass_]
        private int useClass_;
        [XmlAttribute("useClass")]
        public int UseClass
        {
            set { this.useClass_ = value; }
            get { return this.useClass_; }
        }

        // Attribute[troopsActivate_]
        private int troopsActivate_;
        /// <summary>
        /// TroopsActivate and TroopsCnt are plain ints with no range check; an absent attribute
        /// reads as 0.
        /// </summary>
        [XmlAttribute("troopsActivate")]
        public int TroopsActivate
        {
            set { this.troopsActivate_ = value; }
            get { return this.troopsActivate_; }
        }

        // Attribute[troopsCnt]
        private int troopsCnt_;
        [XmlAttribute("troopsCnt")]
        public int TroopsCnt
        {
            set { this.troopsCnt_ = value; }
            get { return this.troopsCnt_; }
        }

        // Attribute[applyA1]
        private int applyA1_;
        /// <summary>
        /// applyA1 to applyA5 are read as ints with no check on their values; an absent attribute
        /// leaves 0.
        /// </summary>
        [XmlAttribute("applyA1")]
        public int ApplyA1
        {
            set { this.applyA1_ = value; }
            get { return this.applyA1_; }
        }

        // Attribute[applyA2]
        private int applyA2_;
        [XmlAttribute("applyA2")]
        public int ApplyA2
        {
            set { this.applyA2_ = value; }
            get { return this.applyA2_; }
        }

        // Attribute[applyA3]
        private int applyA3_;
        [XmlAttribute("applyA3")]
        public int ApplyA3
        {
            set { this.applyA3_ = value; }
            get { return this.applyA3_; }
        }

        // Attribute[applyA4]
        private int applyA4_;
        [XmlAttribute("applyA4")]
        public int ApplyA4
        {
            set { this.applyA4_ = value; }
            get { return this.applyA4_; }
        }

        // Attribute[applyA5]
        private int applyA5_;
        [XmlAttribute("applyA5")]
        public int ApplyA5
        {
            set { this.applyA5_ = value; }
            get { return this.applyA5_; }
        }

        // Attribute[applySight]
        private int applySight_;
        /// <summary>
        /// applySight, applyMove and applyAtkSpd are spelled apply, while the attributes from
        /// applayMelePow on are spelled applay, and the data file has to use each spelling exactly
        /// as given.
        /// </summary>
        [XmlAttribute("applySight")]
        public int ApplySight
        {
            set { this.applySight_ = value; }
            get { return this.applySight_; }
        }

        // Attribute[applyMove]
        private int applyMove_;
        [XmlAttribute("applyMove")]
        public int ApplyMove
        {
            set { this.applyMove_ = value; }
            get { return this.applyMove_; }
        }

        // Attribute[applyAtkSpd]
        private int applyAtkSpd_;
        [XmlAttribute("applyAtkSpd")]
        public int ApplyAtkSpd
        {
            set { this.applyAtkSpd_ = value; }
            get { return this.applyAtkSpd_; }
        }

        // Attribute[applayMelePow]
        private int applayMelePow_;
        /// <summary>
        /// The applay strings must appear exactly as written here; renaming the property is
        /// harmless, but changing the string breaks the match with the data file.
        /// </summary>
        [XmlAttribute("applayMelePow")]
        public int ApplayMelePow
        {
            set { this.applayMelePow_ = value; }
            get { return this.applayMelePow_; }
        }

        // Attribute[applayRangePow]
        private int applayRangePow_;
        [XmlAttribute("applayRangePow")]
        public int ApplayRangePow
        {
            set { this.applayRangePow_ = value; }
            get { return this.applayRangePow_; }
        }

        // Attribute[applayMeleDp]
        private int applayMeleDp_;
        [XmlAttribute("applayMeleDp")]
        public int ApplayMeleDp
        {
            set { this.applayMeleDp_ = value; }
            get { return this.applayMeleDp_; }
        }

        // Attribute[applayRangeDp]
        private int applayRangeDp_;
        [XmlAttribute("applayRangeDp")]
        public int ApplayRangeDp
        {
            set { this.applayRangeDp_ = value; }
            get { return this.applayRangeDp_; }
        }

        // Attribute[applayClass1]
        private int applayClass1_;
        /// <summary>
        /// The five class values are separate ints rather than a list, so adding a sixth means a
        /// new property with its own attribute name.
        /// </summary>
        [XmlAttribute("applayClass1")]
        public int ApplayClass1
        {
            set { this.applayClass1_ = value; }
            get { return this.applayClass1_; }
        }

        // Attribute[applayClass2]
        private int applayClass2_;
        [XmlAttribute("applayClass2")]
        public int ApplayClass2
        {
            set { this.applayClass2_ = value; }
            get { return this.applayClass2_; }
        }

        // Attribute[applayClass3]
        private int applayClass3_;
        [XmlAttribute("applayClass3")]
        public int ApplayClass3
        {
            set { this.applayClass3_ = value; }
            get { return this.applayClass3_; }
        }

        // Attribute[applayClass4]
        private int applayClass4_;
        [XmlAttribute("applayClass4")]
        public int ApplayClass4
        {
            set { this.applayClass4_ = value; }
            get { return this.applayClass4_; }
        }

        // Attribute[applayClass5]
        private int applayClass5_;
        [XmlAttribute("applayClass5")]
        public int ApplayClass5
        {
            set { this.applayClass5_ = value; }
            get { return this.applayClass5_; }
        }
        // Attribute[effectUpDown]
        private int effectUpDown_;
        /// <summary>
        /// effectUpDown and effectType are stored as raw ints, with no check against a set of
        /// allowed values.
        /// </summary>
        [XmlAttribute("effectUpDown")]
        public int EffectUpDown
        {
            set { this.effectUpDown_ = value; }
            get { return this.effectUpDown_; }
        }
        // Attribute[effectType]
        private int effectType_;
        [XmlAttribute("effectType")]
        public int EffectType
        {
            set { this.effectType_ = value; }
            get { return this.effectType_; }
        }

        // Attribute[lv1Value]
        private float lv1Value_;
        /// <summary>
        /// The five level values are floats, and XmlSerializer parses them with invariant
        /// formatting, so the data must write 1.5 with a dot whatever the device locale; a value
        /// like 1,5 makes the whole Deserialize call throw.
        /// </summary>
        [XmlAttribute("lv1Value")]
        public float Lv1Value
        {
            set { this.lv1Value_ = value; }
            get { return this.lv1Value_; }
        }
        // Attribute[lv2Value]
        private float lv2Value_;
        [XmlAttribute("lv2Value")]
        public float Lv2Value
        {
            set { this.lv2Value_ = value; }
            get { return this.lv2Value_; }
        }
        // Attribute[lv3Value]
        private float lv3Value_;
        [XmlAttribute("lv3Value")]
        public float Lv3Value
        {
            set { this.lv3Value_ = value; }
            get { return this.lv3Value_; }
        }
        // Attribute[lv4Value]
        private float lv4Value_;
        [XmlAttribute("lv4Value")]
        public float Lv4Value
        {
            set { this.lv4Value_ = value; }
            get { return this.lv4Value_; }
        }
        // Attribute[lv5Value]
        private float lv5Value_;
        [XmlAttribute("lv5Value")]
        public float Lv5Value
        {
            set { this.lv5Value_ = value; }
            get { return this.lv5Value_; }
        }

        // Attribute[desc]
        private string desc_;
        /// <summary>
        /// Desc holds the attribute text as read, and a skill without a desc attribute gets null.
        /// </summary>
        [XmlAttribute("desc")]
        public string Desc
        {
            set { this.desc_ = value; }
            get { return this.desc_; }
        }

    }
}
