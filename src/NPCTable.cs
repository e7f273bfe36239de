/*
 * Reads NPC definitions from an XML text asset in Awake and keeps them in tableData_. Loading
 * works the same way as in the other table scripts: DataEntity wraps the NPCs/NPC array, and each
 * NPC element's attributes fill one NPCEntity. The accessors are usable only after Awake has
 * assigned the table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class NPCTable : MonoBehaviour {


    /// <summary>
    /// The root element of the asset must be NPCList, or Deserialize throws
    /// InvalidOperationException.
    /// </summary>
    [XmlRoot( "NPCList" )]
    public class DataEntity {

        /// <summary>
        /// This empty initial list is what GetDataSize counts (zero) when the document has no NPCs
        /// element.
        /// </summary>
        private List<NPCEntity> datas_ = new List<NPCEntity>();

        [XmlArray( "NPCs" )]
        [XmlArrayItem( "NPC" )]
        public NPCEntity[] Datas {
            // The serializer deserializes the whole array first and then calls this setter once.
            // The setter copies the array into a fresh list.
            set { datas_ = new List<NPCEntity>( value ); }
            // Each read returns a new array that shares the same NPCEntity objects.
            get { return datas_.ToArray(); }
        }
    }

    /// <summary>
    /// One NPC row. Absent attributes leave their property at 0. For example, &lt;NPC id="2"
    /// generalId="5"/&gt; gives ArmsId 0 and SkillTime 0.
    /// </summary>
    [XmlRoot( "NPC" )]
    public class NPCEntity {
        private int id_;
        private int generalId_;
        private int generalLevel_;
        private int generalUp_;
        private int generalTroops_;
        private int attackPoint_;
        private int meleDp_;
        private int rangeDp_;
        private int skillDp_;
        private int armsId_;
        private int armsLevel_;
        private int armsUp_;
        private int vehicleId_;
        private int vehicleLevel_;
        private int vehicleUp_;
        private int shieldId_;
        private int shieldLevel_;
        private int shieldUp_;
        private int aiId_;
        private int generalGainRate_;
        private int itemGainRate_;
        private int gainItemId_;
        private float skillTime_;
        

        [XmlAttribute( "id" )]
        public int Id {
            set { id_ = value; }
            get { return id_; }
        }

        [XmlAttribute( "generalId" )]
        public int GeneralId {
            set { generalId_ = value; }
            get { return generalId_; }
        }

        /// <summary>
        /// Several attribute names are shorter than their property names (gLevel, gUp, troops,
        /// aLevel, aUp, vLevel, vUp, sLevel, sUp). The XML must use the attribute names.
        /// </summary>
        [XmlAttribute( "gLevel" )]
        public int GeneralLevel {
            set { generalLevel_ = value; }
            get { return generalLevel_; }
        }

        [XmlAttribute( "gUp" )]
        public int GeneralUp {
            set { generalUp_ = value; }
            get { return generalUp_; }
        }

        [XmlAttribute( "troops" )]
        public int GeneralTroops {
            set { generalTroops_ = value; }
            get { return generalTroops_; }
        }

        [XmlAttribute( "attackPoint" )]
        public int AttackPoint {
            set { attackPoint_ = value; }
            get { return attackPoint_; }
        }

        [XmlAttribute( "meleDp" )]
        public int MeleDp {
            set { meleDp_ = value; }
            get { return meleDp_; }
        }

        [XmlAttribute( "rangeDp" )]
        public int RangeDp {
            set { rangeDp_ = value; }
            get { return rangeDp_; }
        }

        [XmlAttribute( "skillDp" )]
        public int SkillDp {
            set { skillDp_ = value; }
            get { return skillDp_; }
        }

        [XmlAttribute( "armsId" )]
        public int ArmsId {
            set { armsId_ = value; }
            get { return armsId_; }
        }

        [XmlAttribute( "aLevel" )]
        public int ArmsLevel {
            set { armsLevel_ = value; }
            get { return armsLevel_; }
        }

        [XmlAttribute( "aUp" )]
        public int ArmsUp {
            set { armsUp_ = value; }
            get { return armsUp_; }
        }

        [XmlAttribute( "vehicleId" )]
        public int VehicleId {
            set { vehicleId_ = value; }
            get { return vehicleId_; }
        }

        [XmlAttribute( "vLevel" )]
        public int VehicleLevel {
            set { vehicleLevel_ = value; }
            get { return vehicleLevel_; }
        }

        [XmlAttribute( "vUp" )]
        public int VehicleUp {
            set { vehicleUp_ = value; }
            get { return vehicleUp_; }
        }

        [XmlAttribute( "shieldId" )]
        public int ShieldId {
            set { shieldId_ = value; }
            get { return shieldId_; }
        }

        [XmlAttribute( "sLevel" )]
        public int ShieldLevel {
            set { shieldLevel_ = value; }
            get { return shieldLevel_; }
        }

        [XmlAttribute( "sUp" )]
        public int ShieldUp {
            set { shieldUp_ = value; }
            get { return shieldUp_; }
        }

        [XmlAttribute( "aiId" )]
        public int AiId {
            set { aiId_ = value; }
            get { return aiId_; }
        }

        /// <summary>
        /// The gain rates come from attributes generalRate and itemRate, not from their property
        /// names.
        /// </summary>
        [XmlAttribute( "generalRate" )]
        public int GeneralGainRate {
            set { generalGainRate_ = value; }
            get { return generalGainRate_; }
        }

        [XmlAttribute( "itemRate" )]
        public int ItemGainRate {
            set { itemGainRate_ = value; }
            get { return itemGainRate_; }
        }

        [XmlAttribute( "gainItemId" )]
        public int GainItemId {
            set { gainItemId_ = value; }
            get { return gainItemId_; }
        }

        /// <summary>
        /// XmlSerializer parses floats with invariant culture, so skillTime="1.5" reads as 1.5
        /// whatever the device locale is. A comma decimal such as "1,5" makes Deserialize throw.
        /// </summary>
        [XmlAttribute( "skillTime" )]
        public float SkillTime {
            set { skillTime_ = value; }
            get { return skillTime_; }
        }
    }

    /// <summary>
    /// Stays null until Awake runs.
    /// </summary>
    public DataEntity tableData_;

    void Awake() {
        // Needs a TextAsset named RTS_NPCTable under a Resources folder. A missing asset makes
        // Resources.Load return null, and the next line then throws.
        TextAsset textAsset = ( TextAsset )Resources.Load( "RTS_NPCTable" );
        string tableString = textAsset.text;

        XmlSerializer serializer = new XmlSerializer( typeof( DataEntity ) );
        StringReader reader = new StringReader( tableString );
        // The table is assigned only if the whole document parses; any bad attribute value aborts
        // the load.
        tableData_ = serializer.Deserialize( reader ) as DataEntity;
    }

    /// <summary>
    /// Builds and discards an array copy on each call just to read its length.
    /// </summary>
    public int GetDataSize() {
        return tableData_.Datas.Length;
    }

    /// <summary>
    /// Returns the live table object, shared by every caller.
    /// </summary>
    public DataEntity GetData() {
        return tableData_;
    }
}
