using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class AchievementTable : MonoBehaviour
{	
	public AchievementTable.DataEntity tableData_;
	
	/// <summary>
	/// This fills tableData_ from RTS_AchievementTable, and GetDataSize and GetData depend on it
	/// having run. If the asset is missing, Resources.Load returns null and the .text read throws.
	/// </summary>
	void Awake()
	{
		TextAsset xmlAsset = (TextAsset)Resources.Load("RTS_AchievementTable");
		string data = xmlAsset.text;
		XmlSerializer serializer = new XmlSerializer(typeof(DataEntity));
		StringReader reader = new StringReader(data);
		tableData_ = serializer.Deserialize(reader) as DataEntity;
	}
	
	public int GetDataSize()
	{
		return tableData_.Datas.Length;
	}
	
	/// <summary>
	/// Returns the shared instance, not a copy, so changes to its entities are seen by every
	/// caller.
	/// </summary>
	public DataEntity GetData()
	{
		return tableData_;
	}
	
	[XmlRoot("AchievementTableList")]
	public class DataEntity
	{
		private List<AchievementEntity> datas_ = new List<AchievementEntity>();
    	
    	[XmlArray("Achievements")]
    	[XmlArrayItem("Achievement")]
		public AchievementEntity[] Datas
		{
			// Every read returns a fresh array, so callers cannot add or remove entries through
			// it. The setter also copies, so the deserializer's array is not kept.
			get { return datas_.ToArray(); }
			set { datas_ = new List<AchievementEntity>(value); }
		}
	}

	/** 成就表资料记录，存储一笔成就记录所包含的字段. */
	[XmlRoot("Achievement")]
	public class AchievementEntity
	{
		private int id_ = 0;
		/// <summary>
		/// Name and Desc stay null when their attributes are absent, while the int fields default
		/// to 0.
		/// </summary>
		private string name_;
		private string desc_;
		private int category_ = 0;
		private int doType_ = 0;
		private int doValue1_ = 0;
		private int doValue2_ = 0;
		private int doValue3_ = 0;
		private int doValue4_ = 0;
		private int doValue5_ = 0;
		private int rewardType_ = 0;
		private int rewardValue_ = 0;
		
		/** 成就ID. */
		[XmlAttribute("id")]
		public int Id
		{
			get { return id_; }
			set { id_ = value; }
		}
		
		/** 成就名称. */
		[XmlAttribute("name")]
		public string Name
		{
			get { return name_; }
			set { name_ = value; }
		}
		
		/** 成就描述. */
		[XmlAttribute("desc")]
		public string Desc
		{
			get { return desc_; }
			set { desc_ = value; }
		}
		
		/** 成就类型. */
		[XmlAttribute("category")]
		public int Category
		{
			get { return category_; }
			set { category_ = value; }
		}
		
		/** 完成成就的操作类型. */
		[XmlAttribute("doType")]
		public int DoType
		{
			get { return doType_; }
			set { doType_ = value; }
		}
		
		/** 完成成就的操作参数1. */
		[XmlAttribute("doValue1")]
		public int DoValue1
		{
			get { return doValue1_; }
			set { doValue1_ = value; }
		}
		
		/** 完成成就的操作参数2. */
		[XmlAttribute("doValue2")]
		public int DoValue2
		{
			get { return doValue2_; }
			set { doValue2_ = value; }
		}
		
		/** 完成成就的操作参数3. */
		[XmlAttribute("doValue3")]
		public int DoValue3
		{
			get { return doValue3_; }
			set { doValue3_ = value; }
		}
		
		/** 完成成就的操作参数4. */
		[XmlAttribute("doValue4")]
		public int DoValue4
		{
			get { return doValue4_; }
			set { doValue4_ = value; }
		}
		
		/** 完成成就的操作参数5. */
		[XmlAttribute("doValue5")]
		public int DoValue5
		{
			get { return doValue5_; }
			set { doValue5_ = value; }
		}
		
		/** 完成成就后奖励类型. */
		[XmlAttribute("rewardType")]
		public int RewardType
		{
			get { return rewardType_; }
			set { rewardType_ = value; }
		}
		
		/** 完成成就后的奖励. */
		[XmlAttribute("rewardValue")]
		public int RewardValue
		{
			get { return rewardValue_; }
			set { rewardValue_ = value; }
		}
	}
}
