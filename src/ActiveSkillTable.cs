/*
 * Loads the active skill rows from the RTS_ActiveSkillTable text asset into memory when the
 * component wakes, then hands them to other scripts. Awake reads the asset, and XmlSerializer
 * builds one DataEntity whose Datas array holds an ActiveSkillEntity per ActiveSkill element, with
 * each field filled from the attribute of the same name. GetDataSize and GetData only read
 * tableData_, so they work only after Awake has run. A caller in another object's Awake may run
 * first, because Unity does not order Awake calls across objects.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class ActiveSkillTable : MonoBehaviour
{
    public ActiveSkillTable.DataEntity tableData_ ;

    void Awake()
    {
        // XML을 읽어온다.
        TextAsset textAssetFile = (TextAsset)Resources.Load("RTS_ActiveSkillTable");
        // Resources.Load takes a path relative to a Resources folder, without extension. If no
        // such asset exists it returns null, reading .text then throws, and tableData_ stays null.
        string xml = textAssetFile.text;

        // Deserialize expects the shape <ActiveSkillList><ActiveSkills><ActiveSkill id=.. name=..
        // /></ActiveSkills></ActiveSkillList>. Malformed XML, or an attribute that does not parse
        // as its int or float type, makes it throw InvalidOperationException.
        XmlSerializer doc = new XmlSerializer(typeof(ActiveSkillTable.DataEntity));
        StringReader reader = new StringReader(xml);

        tableData_ = doc.Deserialize(reader) as ActiveSkillTable.DataEntity;
    }

    public int GetDataSize()
    {
        // Datas copies the whole list into a new array on every call just to read its length. An
        // ActiveSkills element with no items gives 0.
        return tableData_.Datas.Length;
    }

    public ActiveSkillTable.DataEntity GetData()
    {
        // Returns the live shared object, not a copy. Replacing slots in a Datas array does not
        // change the table, but editing an entity in it does.
        return tableData_;
    }
	
	[XmlRootAttribute("ActiveSkillList")]
	public class DataEntity
	{
        List<ActiveSkillTable.ActiveSkillEntity> datas_ = new List<ActiveSkillTable.ActiveSkillEntity>();
		
		public DataEntity()
		{
			
		}
        [XmlArrayAttribute("ActiveSkills"), XmlArrayItem("ActiveSkill")]
        public ActiveSkillTable.ActiveSkillEntity[] Datas
        {
            get { return datas_.ToArray(); }
            // XmlSerializer builds the whole array and passes it here in one call, and the list
            // keeps a copy of it. If the ActiveSkills element is missing, the setter is not called
            // and the list stays empty.
            set { datas_ = new List<ActiveSkillTable.ActiveSkillEntity>(value); }
        }
	}
	[XmlRootAttribute("ActiveSkill")]
	public class ActiveSkillEntity
	{
		int id_;
		string name_;
		int skillType_;
		int skillScale_;
		int effectType_;
		/// <summary>
		/// Float attributes such as coolTime are parsed culture-invariantly, so coolTime="1.5"
		/// reads as 1.5 on any device locale. An attribute left out of a row keeps 0, or null for
		/// name and desc.
		/// </summary>
		float coolTime_;
		int useType_;
		int useMp_;
		int range_;
		int timeType_;
		float liveTime_;
		float a1Value_;
		float a2Value_;
		float a3Value_;
		float a4Value_;
		float a5Value_;
		int levelEffectType_;
		float levelEffect1_;
		float levelEffect2_;
		float levelEffect3_;
		float levelEffect4_;
		float levelEffect5_;
		string desc_;
		public ActiveSkillEntity()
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
		[XmlAttribute("skillType")]
		public int SkillType
		{
			get { return this.skillType_; }
			set { this.skillType_ = value; }
		}
		[XmlAttribute("skillScale")]
		public int SkillScale
		{
			get { return this.skillScale_; }
			set { this.skillScale_ = value; }
		}
		[XmlAttribute("effectType")]
		public int EffectType
		{
			get { return this.effectType_; }
			set { this.effectType_ = value; }
		}
		[XmlAttribute("coolTime")]
		public float CoolTime
		{
			get { return this.coolTime_; }
			set { this.coolTime_ = value; }
		}
		[XmlAttribute("useType")]
		public int UseType
		{
			get { return this.useType_; }
			set { this.useType_ = value; }
		}
		[XmlAttribute("useMp")]
		public int UseMp
		{
			get { return this.useMp_; }
			set { this.useMp_ = value; }
		}
		[XmlAttribute("range")]
		public int Range
		{
			get { return this.range_; }
			set { this.range_ = value; }
		}
		[XmlAttribute("timeType")]
		public int TimeType
		{
			get { return this.timeType_; }
			set { this.timeType_ = value; }
		}
		[XmlAttribute("liveTime")]
		public float LiveTime
		{
			get { return this.liveTime_; }
			set { this.liveTime_ = value; }
		}
		[XmlAttribute("a1Value")]
		public float A1Value
		{
			get { return this.a1Value_; }
			set { this.a1Value_ = value; }
		}
		[XmlAttribute("a2Value")]
		public float A2Value
		{
			get { return this.a2Value_; }
			set { this.a2Value_ = value; }
		}
		[XmlAttribute("a3Value")]
		public float A3Value
		{
			get { return this.a3Value_; }
			set { this.a3Value_ = value; }
		}
		[XmlAttribute("a4Value")]
		public float A4Value
		{
			get { return this.a4Value_; }
			set { this.a4Value_ = value; }
		}
		[XmlAttribute("a5Value")]
		public float A5Value
		{
			get { return this.a5Value_; }
			set { this.a5Value_ = value; }
		}
		[XmlAttribute("levelEffectType")]
		public int LevelEffectType
		{
			get { return this.levelEffectType_; }
			set { this.levelEffectType_ = value; }
		}
		[XmlAttribute("levelEffect1")]
		public float LevelEffect1
		{
			get { return this.levelEffect1_; }
			set { this.levelEffect1_ = value; }
		}
		[XmlAttribute("levelEffect2")]
		public float LevelEffect2
		{
			get { return this.levelEffect2_; }
			set { this.levelEffect2_ = value; }
		}
		[XmlAttribute("levelEffect3")]
		public float LevelEffect3
		{
			get { return this.levelEffect3_; }
			set { this.levelEffect3_ = value; }
		}
		[XmlAttribute("levelEffect4")]
		public float LevelEffect4
		{
			get { return this.levelEffect4_; }
			set { this.levelEffect4_ = value; }
		}
		[XmlAttribute("levelEffect5")]
		public float LevelEffect5
		{
			get { return this.levelEffect5_; }
			set { this.levelEffect5_ = value; }
		}
		[XmlAttribute("desc")]
		public string Desc
		{
			get { return this.desc_; }
			set { this.desc_ = value; }
		}
	}
}
