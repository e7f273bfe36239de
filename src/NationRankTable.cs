/*
 * Loads nation rank rows from an XML text asset in Awake into nationRankData_, using the same load
 * path as the other table scripts. The rows are reached through the NationRanks array property
 * rather than Datas.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class NationRankTable : MonoBehaviour {

    /// <summary>
    /// The root element must be NationRankList, and the rows sit in NationRanks/NationRank
    /// elements.
    /// </summary>
    [XmlRoot( "NationRankList" )]
    public class DataEntity {
        private List<NationRankEntity> nationRanks_ = new List<NationRankEntity>();

        [XmlArray( "NationRanks" )]
        [XmlArrayItem( "NationRank" )]
        public NationRankEntity[] NationRanks {
            set { nationRanks_ = new List<NationRankEntity>( value ); }
            // Returns a fresh array each time, but the entity objects inside it are shared.
            get { return nationRanks_.ToArray(); }
        }
    }

    /// <summary>
    /// Any attribute missing from a NationRank element leaves its int at 0 and its string at null.
    /// </summary>
    [XmlRoot( "NationRank" )]
    public class NationRankEntity {
        private int id_;
        private string name_;           // 국가랭크 이름
        private int addTong_;
        private int addMu_;             // 무력 타고나는 수치
        private int addJi_;
        private int addJung_;
        private int addMa_;             // 매력 타고나는 수치
        private string rewardDsce_;
        
        [XmlAttribute( "id" )]
        public int Id      {
            set { id_ = value; }
            get { return id_; }
        }

        [XmlAttribute( "name" )]
        public string Name {
            set { name_ = value; }
            get { return name_; }
        }

        [XmlAttribute( "addTong" )]
        public int AddTong {
            set { addTong_ = value; }
            get { return addTong_; }
        }

        [XmlAttribute( "addMu" )]
        public int AddMu   {
            set { addMu_ = value; }
            get { return addMu_; }
        }

        [XmlAttribute( "addJi" )]
        public int AddJi   {
            set { addJi_ = value; }
            get { return addJi_; }
        }

        [XmlAttribute( "addJung" )]
        public int AddJung {
            set { addJung_ = value; }
            get { return addJung_; }
        }

        [XmlAttribute( "addMa" )]
        public int AddMa   {
            set { addMa_ = value; }
            get { return addMa_; }
        }

        /// <summary>
        /// Filled from the XML attribute named desc.
        /// </summary>
        [XmlAttribute( "desc" )]
        public string RewardDesc {
            set { rewardDsce_ = value; }
            get { return rewardDsce_; }
        }
    }

    /// <summary>
    /// Stays null until Awake runs, so callers must wait until Start or later.
    /// </summary>
    public DataEntity nationRankData_;

    void Awake() {
        // Requires a TextAsset named RTS_NationRankTable under a Resources folder. A missing asset
        // makes the next line throw NullReferenceException.
        TextAsset textAsset = ( TextAsset )Resources.Load( "RTS_NationRankTable" );
        string tableString = textAsset.text;

        XmlSerializer serializer = new XmlSerializer( typeof( DataEntity ) );
        StringReader reader = new StringReader( tableString );
        nationRankData_ = serializer.Deserialize( reader ) as DataEntity;
    }

    /// <summary>
    /// Counts rows by copying the list to an array on each call.
    /// </summary>
    public int GetDataSize() {
        return nationRankData_.NationRanks.Length;
    }

    public DataEntity GetData() {
        return nationRankData_;
    }
}
