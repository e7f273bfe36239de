using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.IO;   

public class AccountExpTable : MonoBehaviour
{
	public AccountExpTable.DataEntity tableData_;
	
	/// <summary>
	/// Unity calls this when the component loads. Resources.Load returns null if no
	/// RTS_AccountExpTable asset exists, and reading .text would then throw.
	/// </summary>
	void Awake()
	{
		TextAsset xmlAsset = (TextAsset)Resources.Load("RTS_AccountExpTable");
		string data = xmlAsset.text;
		XmlSerializer serializer = new XmlSerializer(typeof(DataEntity));
		StringReader reader = new StringReader(data);
		tableData_ = serializer.Deserialize(reader) as DataEntity;
	}
	
	public int GetDataSize()
	{
		return tableData_.Datas.Length;
	}
	
	public DataEntity GetData()
	{
		return tableData_;
	}
	
	[XmlRoot("AccountExpList")]
	public class DataEntity
	{
		private List<ExpEntity> datas_ = new List<ExpEntity>();
    	
    	[XmlArray("Exps")]
    	[XmlArrayItem("Exp")]
		public ExpEntity[] Datas
		{
			// Each read copies the list into a new array, so edits to the returned array never
			// reach the table, and GetDataSize builds a copy just to count.
			get { return datas_.ToArray(); }
			set { datas_ = new List<ExpEntity>(value); }
		}
	}
	
	/**
	 * 玩家（主账号）经验等级信息（经验表）
	 */
	[XmlRoot("Exp")]
	public class ExpEntity
	{
		/// <summary>
		/// Attributes missing from an Exp element leave these at 0.
		/// </summary>
		private int level_ = 0;
		private int needExp_ = 0;
		private int totalExp_ = 0;
		private int cost_ = 0;
		private int stamina_ = 0;
		
    	/** 玩家等级 */
    	[XmlAttribute("level")]
    	public int Level
    	{
    		get { return level_; }
    		set { level_ = value; }
    	}
    	
    	/** 达到该等级经验所需的经验 */
    	[XmlAttribute("needExp")]
    	public int NeedExp
    	{
    		get { return needExp_; }
    		set { needExp_ = value; }
    	}
    	
    	/** 达到该等级经验所需要的总经验 */
    	[XmlAttribute("totalExp")]
    	public int TotalExp
    	{
    		get { return totalExp_; }
    		set { totalExp_ = value; }
    	}
    	
    	/** 每隔cost恢复1点体力 */
    	[XmlAttribute("cost")]
    	public int Cost
    	{
    		get { return cost_; }
    		set { cost_ = value; }
    	}
    	
    	/** 玩家当前等级可以容纳的体力总量 */
    	[XmlAttribute("stamina")]
    	public int Stamina
    	{
    		get { return stamina_; }
    		set { stamina_ = value; }
    	}
	}
}
