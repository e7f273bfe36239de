/*
 * Loads the mission rows from an XML text asset once, when Unity calls Awake, and keeps them in
 * tableData_ for other scripts to read. XmlSerializer maps the MissionList root to DataEntity, the
 * Missions/Mission elements to its array property, and each attribute of a Mission element to one
 * MissionEntity property. GetDataSize and GetData read tableData_, so they work only after Awake
 * has run. Unity runs Awake on objects active at scene load before any Start, so callers can use
 * them from Start.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;


public class MissionTable : MonoBehaviour {

    /// <summary>
    /// Root type handed to the serializer; the XmlRoot name must match the root element of the
    /// asset text, or Deserialize throws InvalidOperationException.
    /// </summary>
    [XmlRoot( "MissionList" )]
    public class DataEntity {

        /// <summary>
        /// The list starts empty, so a document with no Missions element gives zero rows rather
        /// than a null array.
        /// </summary>
        private List<MissionEntity> datas_ = new List<MissionEntity>();

        /// <summary>
        /// XmlSerializer fills an array-typed member by assigning a whole array, so this property
        /// needs its setter. For example, &lt;MissionList&gt;&lt;Missions&gt;&lt;Mission
        /// id="1"/&gt;&lt;/Missions&gt;&lt;/MissionList&gt; gives one entry.
        /// </summary>
        [XmlArray( "Missions" )]
        [XmlArrayItem( "Mission" )]
        public MissionEntity[] Datas {
            set { datas_ = new List<MissionEntity>( value ); }
            // Each read returns a new array, so resizing or reordering it leaves the table
            // unchanged. The MissionEntity objects are shared, so setting a property on one
            // changes the loaded row itself.
            get { return datas_.ToArray(); }
        }
    }

    /// <summary>
    /// One mission row, read entirely from attributes. As an array item its element name comes from
    /// XmlArrayItem, so this XmlRoot only matters when a MissionEntity is serialized on its own. An
    /// omitted attribute keeps its default: 0 for the ints and null for EpName and StageName. For
    /// example, &lt;Mission id="7" b1="4"/&gt; gives Building1 4 and Building2 0. Non-integer text
    /// in an int attribute makes the whole Deserialize call throw.
    /// </summary>
    [XmlRoot( "Mission" )]
    public class MissionEntity {
        private int id_;
        private int questId_;
        private int missionType_;
        private int year_;
        private int epId_;
        private string epName_;
        private int stageId_;
        private string stageName_;
        private int landType_;
        private int levelCnt_;
        private int level_;
        private int fixedLevel_;

        private int building1_;
        private int building2_;
        private int building3_;
        private int building4_;
        private int building5_;
        private int building6_;
        private int building7_;
        private int building8_;
        private int building9_;
        private int building10_;

        private int rations1_;
        private int rations2_;
        private int rations3_;
        private int rations4_;
        private int rations5_;

        private int npc1_;
        private int npc2_;
        private int npc3_;
        private int npc4_;
        private int npc5_;


        [XmlAttribute( "id" )]
        public int Id {
            set { id_ = value; }
            get { return id_; }
        }

        [XmlAttribute( "questId" )]
        public int QuestId {
            set { questId_ = value; }
            get { return questId_; }
        }

        [XmlAttribute( "missionType" )]
        public int MissionType {
            set { missionType_ = value; }
            get { return missionType_; }
        }

        [XmlAttribute( "year" )]
        public int Year {
            set { year_ = value; }
            get { return year_; }
        }

        [XmlAttribute( "epId" )]
        public int EpId {
            set { epId_ = value; }
            get { return epId_; }
        }

        [XmlAttribute( "epName" )]
        public string EpName {
            set { epName_ = value; }
            get { return epName_; }
        }

        [XmlAttribute( "stageId" )]
        public int StageId {
            set { stageId_ = value; }
            get { return stageId_; }
        }

        [XmlAttribute( "stageName" )]
        public string StageName {
            set { stageName_ = value; }
            get { return stageName_; }
        }

        [XmlAttribute( "landType" )]
        public int LandType {
            set { landType_ = value; }
            get { return landType_; }
        }

        [XmlAttribute( "levelCnt" )]
        public int LevelCnt {
            set { levelCnt_ = value; }
            get { return levelCnt_; }
        }

        [XmlAttribute( "level" )]
        public int Level {
            set { level_ = value; }
            get { return level_; }
        }

        [XmlAttribute( "fixedLevel" )]
        public int FixedLevel {
            set { fixedLevel_ = value; }
            get { return fixedLevel_; }
        }

        /// <summary>
        /// The ten building values use the short attribute names b1 to b10, so the XML must use
        /// those names, not the property names.
        /// </summary>
        [XmlAttribute( "b1" )]
        public int Building1 {
            set { building1_ = value; }
            get { return building1_; }
        }

        [XmlAttribute( "b2" )]
        public int Building2 {
            set { building2_ = value; }
            get { return building2_; }
        }

        [XmlAttribute( "b3" )]
        public int Building3 {
            set { building3_ = value; }
            get { return building3_; }
        }

        [XmlAttribute( "b4" )]
        public int Building4 {
            set { building4_ = value; }
            get { return building4_; }
        }

        [XmlAttribute( "b5" )]
        public int Building5 {
            set { building5_ = value; }
            get { return building5_; }
        }

        [XmlAttribute( "b6" )]
        public int Building6 {
            set { building6_ = value; }
            get { return building6_; }
        }

        [XmlAttribute( "b7" )]
        public int Building7 {
            set { building7_ = value; }
            get { return building7_; }
        }

        [XmlAttribute( "b8" )]
        public int Building8 {
            set { building8_ = value; }
            get { return building8_; }
        }

        [XmlAttribute( "b9" )]
        public int Building9 {
            set { building9_ = value; }
            get { return building9_; }
        }

        [XmlAttribute( "b10" )]
        public int Building10 {
            set { building10_ = value; }
            get { return building10_; }
        }

        /// <summary>
        /// The ration values are read from attributes r1 to r5.
        /// </summary>
        [XmlAttribute( "r1" )]
        public int Rations1 {
            set { rations1_ = value; }
            get { return rations1_; }
        }

        [XmlAttribute( "r2" )]
        public int Rations2 {
            set { rations2_ = value; }
            get { return rations2_; }
        }

        [XmlAttribute( "r3" )]
        public int Rations3 {
            set { rations3_ = value; }
            get { return rations3_; }
        }

        [XmlAttribute( "r4" )]
        public int Rations4 {
            set { rations4_ = value; }
            get { return rations4_; }
        }

        [XmlAttribute( "r5" )]
        public int Rations5 {
            set { rations5_ = value; }
            get { return rations5_; }
        }

        /// <summary>
        /// The npc values are read from attributes npc1 to npc5. This file does not look them up
        /// anywhere.
        /// </summary>
        [XmlAttribute( "npc1" )]
        public int Npc1 {
            set { npc1_ = value; }
            get { return npc1_; }
        }

        [XmlAttribute( "npc2" )]
        public int Npc2 {
            set { npc2_ = value; }
            get { return npc2_; }
        }

        [XmlAttribute( "npc3" )]
        public int Npc3 {
            set { npc3_ = value; }
            get { return npc3_; }
        }

        [XmlAttribute( "npc4" )]
        public int Npc4 {
            set { npc4_ = value; }
            get { return npc4_; }
        }

        [XmlAttribute( "npc5" )]
        public int Npc5 {
            set { npc5_ = value; }
            get { return npc5_; }
        }
    }

    /// <summary>
    /// Stays null until Awake assigns it. It is public, so other code can read it directly as well
    /// as through GetData.
    /// </summary>
    public DataEntity tableData_;
  
    void Awake() {
        // Resources.Load takes the path without a file extension. If no asset of that name is
        // found it returns null, and reading text then throws NullReferenceException.
        TextAsset textAsset = ( TextAsset )Resources.Load( "RTS_MissionTable" );
        string tableString = textAsset.text;

        // Malformed XML, or a value that cannot be converted to its property type, makes
        // Deserialize throw InvalidOperationException before tableData_ is assigned.
        XmlSerializer serializer = new XmlSerializer( typeof( DataEntity ) );
        StringReader reader = new StringReader( tableString );
        tableData_ = serializer.Deserialize( reader ) as DataEntity;
    }

    public int GetDataSize() {
        // This builds a throwaway array through the Datas getter just to count it. Inside a loop,
        // read it once and keep the result.
        return tableData_.Datas.Length;
    }

    /// <summary>
    /// Returns the live table object, not a copy. Assigning Datas on it replaces the rows every
    /// caller sees.
    /// </summary>
    public DataEntity GetData() {
        return tableData_;
    }

}
