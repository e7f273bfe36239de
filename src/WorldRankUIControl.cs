/*
 * Runs a Unity ranking panel with three views of one scroll grid: the current nation's officer
 * ranks, the total rank list and a fixed help list of rank descriptions. SetEnableUI plays the
 * panel in and fills the header labels from the avatar info, then after 0.2 s SendRankList asks
 * the network manager for the current nation's list. The public Recv methods rebuild rows from
 * GlobalManager.Instance.worldNationRankList_g, and the tab and help buttons rebuild or re-request
 * the rows. All clicks share one 0.5 s lock in bDisableButton_, and every formatted label goes
 * through the shared gameUIManager_.stringBuilder_, which is emptied before each use.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldRankUIControl : MonoBehaviour {

    public GameUIManager	gameUIManager_;
	public WorldMainUIManager worldMainUIManager_;
    public GameObject		rankItem_;
    public GameObject       rankHelpItem_;

    public UIGrid           grid_;

    public UIScrollView     rankListPanel_;
    public UIScrollBar      scrollBar_;

    public UIPlayTween     backTween_;
    public UIPlayTween     rankListTween_;
    public UIPlayTween     rankUITween_;

    public GameObject       closeButton_;
    public GameObject       helpButton_;
    public GameObject       rankTabButton_;
    /// <summary>
    /// Awake reads entries 0 to 4, so at least five are needed, and entry k is wired to
    /// NationTab(k+1).
    /// </summary>
    public GameObject[]     nationTabButton_;
    /// <summary>
    /// Indexed by a NATION_TYPE value cast to int, so the order must match that enum's numeric
    /// values.
    /// </summary>
    public UISprite[]       nationTabButtonImage_;

    public UILabel          titleText_;
    public UILabel          closeButtonText_;
    public UILabel          helpButtonText_;
    public UILabel          myRankText_;
    public UILabel          rankTabButtonText_;
    public UILabel          totalRankPointText_;
    public UILabel          weekRankPointText_;

    /// <summary>
    /// The click lock shared by the close, help, rank tab and nation tab buttons. A click sets it
    /// and EnableButton clears it 0.5 s later, so clicks in between are dropped.
    /// </summary>
    private bool			bDisableButton_ = false;
    /// <summary>
    /// Holds the selected nation as an int. It is cast to byte for each request and also used as an
    /// index into nationTabButtonImage_.
    /// </summary>
    private int				currentNationIndex_ = 0;
    private bool            bHelpState_ = false;
    /// <summary>
    /// When false the nation officer list is shown, and when true the total rank list is shown. The
    /// rank tab label always names the view that a click would switch to.
    /// </summary>
    private bool            bTotalRankState_ = false;


    /// <summary>
    /// Tracks every row object instantiated under grid_, so that RemoveItem can destroy them before
    /// each rebuild.
    /// </summary>
    public List<GameObject>	rankItemList_ = new List<GameObject>();

    private void Awake()
    {
        // Clearing onClick before adding the handler leaves exactly one delegate per button, even
        // if the listener already held delegates.
        UIEventListener.Get( closeButton_ ).onClick = null;
        UIEventListener.Get( closeButton_ ).onClick += new UIEventListener.VoidDelegate( CloseButton );

        UIEventListener.Get( helpButton_ ).onClick = null;
        UIEventListener.Get( helpButton_ ).onClick += new UIEventListener.VoidDelegate( HelpButton );

        UIEventListener.Get( rankTabButton_ ).onClick = null;
        UIEventListener.Get( rankTabButton_ ).onClick += new UIEventListener.VoidDelegate( RankTabButton );

        // This loop is fixed at five tabs, matching the five NationTab handlers below.
        for( int i=0; i<5; i++ )
        {
            UIEventListener.Get( nationTabButton_[i] ).onClick = null;
        }

        UIEventListener.Get( nationTabButton_[0] ).onClick += new UIEventListener.VoidDelegate( NationTab1 );
        UIEventListener.Get( nationTabButton_[1] ).onClick += new UIEventListener.VoidDelegate( NationTab2 );
        UIEventListener.Get( nationTabButton_[2] ).onClick += new UIEventListener.VoidDelegate( NationTab3 );
        UIEventListener.Get( nationTabButton_[3] ).onClick += new UIEventListener.VoidDelegate( NationTab4 );
        UIEventListener.Get( nationTabButton_[4] ).onClick += new UIEventListener.VoidDelegate( NationTab5 );

		bDisableButton_ = false;

        // Emptying the shared builder first is required, because otherwise AppendFormat would
        // append to whatever text was built before.
        gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
        titleText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_NATION_BY ), GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_STATE ) ).ToString();
        closeButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLOSE );
    }

    public void SetEnableUI()
    {
        // Playing the tweens forward shows the panel, and CloseButton plays the same three in
        // reverse.
        backTween_.Play( true );
        rankUITween_.Play( true );
        rankListTween_.Play( true );

        // Each opening resets to the nation view with help off, whatever state the panel was
        // closed in.
        bTotalRankState_ = false;
        rankTabButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_TOTAL );

        bHelpState_ = false;
        helpButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_HELP );


        // All tabs are set to the idle sprite first, then the avatar's own nation becomes the
        // selected tab and is highlighted.
        for( int i=0; i<5; i++ )
        {
            nationTabButtonImage_[i].spriteName = "button_empty_n";
        }

        currentNationIndex_ = (int)GlobalManager.Instance.myAvatarInfo_g.nation_;
        nationTabButtonImage_[(int)GlobalManager.Instance.myAvatarInfo_g.nation_].spriteName = "bt_s_red";


        string		name;
        name = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_NOTHING );

        // When no rank info is found for the avatar's worldRankId_, the label keeps the
        // TEXT_NOTHING text.
        WorldNationRankInfo		rankInfo = GlobalManager.Instance.GetWorldRankInfo( GlobalManager.Instance.myAvatarInfo_g.worldRankId_ );

        if( rankInfo != null )
        {
            name = rankInfo.name_;
        }

        gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
        myRankText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_MY_RANK ), name ).ToString();

        gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
        totalRankPointText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_TOTAL ), GlobalManager.Instance.myAvatarInfo_g.worldTotalRankPoint_ ).ToString();
        gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
        weekRankPointText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_WEEK ), GlobalManager.Instance.myAvatarInfo_g.worldWeekRankPoint_ ).ToString();


        // Invoke looks up the method by its string name, so renaming SendRankList breaks this call
        // without any compile error.
        this.Invoke( "SendRankList", 0.2f );
    }

    void SendRankList()
    {
        // This GameObject is registered with the network manager before the request is sent.
        gameUIManager_.networkManager_.SetHandler( this.gameObject );
        gameUIManager_.networkManager_.SendNationOfficerList( (byte)currentNationIndex_ );
    }

    public void RecvNationRankListSuccess( int result )
    {
        // A nonzero result changes nothing, so the previous rows stay on screen.
        if( result == 0 )
        {
            ShowItemList();
            
            // The grid is laid out a second time 0.1 s after the rows are built.
            this.Invoke( "ResetUI", 0.1f );
        }
    }

    public void RecvTotalRankListSuccess()
    {
        gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
        // The position and its suffix are joined with no space. For example, position 12 gives
        // "<my-position text> : 12<position suffix>".
        myRankText_.text = gameUIManager_.stringBuilder_.AppendFormat( "{0} : {1}{2}", GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_MY_POSITION ), GlobalManager.Instance.myAvatarInfo_g.worldRankPosition_, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_POSITION ) ).ToString();
        ShowTotalRankList();

        this.Invoke( "ResetUI", 0.1f );
    }


    #region BUTTON_CLICK

    /// <summary>
    /// Each accepted click flips the view and requests the data for the view it switches to,
    /// keeping the current nation.
    /// </summary>
    public void RankTabButton( GameObject button )
    {
        if( bDisableButton_ == true )
            return;

        bDisableButton_ = true;
        this.Invoke( "EnableButton", 0.5f );

        if( bTotalRankState_ == true )
        {
            bTotalRankState_ = false;

            rankTabButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_TOTAL );
            gameUIManager_.networkManager_.SetHandler( this.gameObject );
            gameUIManager_.networkManager_.SendNationOfficerList( (byte)currentNationIndex_ );
        }
        else
        {
            bTotalRankState_ = true;
            
            rankTabButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_WEEK );
            // The global list is cleared before the total rank request, so the old nation rows
            // cannot be rebuilt as total rows in the meantime.
            GlobalManager.Instance.worldNationRankList_g.Clear();
            gameUIManager_.networkManager_.SetHandler( this.gameObject );
            gameUIManager_.networkManager_.SendWorldTotalRank( (byte)currentNationIndex_, 0 );
        }
    }
    /// <summary>
    /// Only the panel is hidden here. Rows and state are left as they are until SetEnableUI resets
    /// them.
    /// </summary>
    public void CloseButton( GameObject button )
    {
        if( bDisableButton_ == true )
            return;

		bDisableButton_ = true;
        this.Invoke( "EnableButton", 0.5f );

        backTween_.Play( false );
        rankUITween_.Play( false );
        rankListTween_.Play( false );

    }

    public void HelpButton( GameObject button )
    {
        if( bDisableButton_ == true )
            return;

        bDisableButton_ = true;
        this.Invoke( "EnableButton", 0.5f );

        // Entering help mode replaces the rows with the 20 help entries.
        if( bHelpState_ == true )
        {
            bHelpState_ = false;

            helpButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_HELP );
            // Leaving help mode rebuilds the rows of the active tab from worldNationRankList_g as it
            // stands, without a new request.
            RemoveItem();
            if( bTotalRankState_ == true )
                AddTotalRankItem();
            else
                AddRankItem();
        }
        else
        {
            bHelpState_ = true;

            helpButtonText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK );
            RemoveItem();
            AddRankHelpItem();
        }


        // This runs for both branches and lays the grid out again after the rebuild.
        this.Invoke( "ResetUI", 0.1f );

    }
    #endregion



    #region SCENE_BUTTON_CLICK

    public void NationTab1( GameObject button )
    {
        // Each tab maps to a fixed NATION_TYPE, and that value also selects the sprite in
        // nationTabButtonImage_ that SetNationTab highlights.
        SetNationTab( (int)IWorld.NATION_TYPE.DEVIL );
    }
    public void NationTab2( GameObject button )
    {
        SetNationTab( (int)IWorld.NATION_TYPE.NATION_0 );
    }
    public void NationTab3( GameObject button )
    {
        SetNationTab( (int)IWorld.NATION_TYPE.NATION_1 );
    }
    public void NationTab4( GameObject button )
    {
        SetNationTab( (int)IWorld.NATION_TYPE.NATION_2 );
    }
    public void NationTab5( GameObject button )
    {
        SetNationTab( (int)IWorld.NATION_TYPE.MONSTER );
    }
    #endregion


    void SetNationTab( int nationIndex )
    {
        // This check runs before the lock, so a click on the tab already selected neither locks
        // the buttons nor sends a request.
        if( currentNationIndex_ == nationIndex )
            return;

		if( bDisableButton_ == true )
			return;

		bDisableButton_ = true;
		this.Invoke( "EnableButton", 0.5f );

        currentNationIndex_ = nationIndex;

        for( int i=0; i<5; i++ )
        {
            nationTabButtonImage_[i].spriteName = "button_empty_n";
        }
        nationTabButtonImage_[currentNationIndex_].spriteName = "bt_s_red";


        // The kind of request follows the active view, so changing nation keeps the panel in the
        // total view or the officer view.
        if( bTotalRankState_ == true )
        {
            GlobalManager.Instance.worldNationRankList_g.Clear();
            gameUIManager_.networkManager_.SetHandler( this.gameObject );
            gameUIManager_.networkManager_.SendWorldTotalRank( (byte)currentNationIndex_, 0 );
        }
        else
        {
            gameUIManager_.networkManager_.SetHandler( this.gameObject );
            gameUIManager_.networkManager_.SendNationOfficerList( (byte)currentNationIndex_ );
        }
    }


    void ShowItemList()
    {
        RemoveItem();
        AddRankItem();
    }

    void ShowTotalRankList()
    {
        RemoveItem();
        AddTotalRankItem();
    }

    public void AddRankItem()
    {
        // Rows follow the list order, and each row is numbered i+1, so the displayed rank order is
        // the order in the global list.
        for( int i=0; i<GlobalManager.Instance.worldNationRankList_g.Count; i++ )
        {
            WorldRankListInfo worldRankInfo = GlobalManager.Instance.worldNationRankList_g[i];

            GameObject newItemObject = GameObject.Instantiate( rankItem_, new Vector3( 0f, 0f, 0f ), Quaternion.identity ) as GameObject;
            newItemObject.transform.parent = grid_.transform;
            newItemObject.transform.localScale = new Vector3( 1f, 1f, 1f );

            WorldRankListItemControl rankItemControl = newItemObject.GetComponent<WorldRankListItemControl>();

            int			rankIndex;
            string		rankText = string.Empty;
            string		contents;
            string		pointText = string.Empty;

            rankIndex = i+1;

            gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
            // For example, i = 2 gives "3. <rank name>", with the name looked up from the entry's
            // rankId_.
            rankText = gameUIManager_.stringBuilder_.AppendFormat( "{0}. {1}", rankIndex, GlobalManager.Instance.GetWorldRankInfo( worldRankInfo.rankId_ ).name_ ).ToString();

            contents = worldRankInfo.name_;

            gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
            // The points and the suffix are joined with no space. For example, rankPoint_ 150
            // gives "150<point suffix>".
            pointText = gameUIManager_.stringBuilder_.AppendFormat( "{0}{1}", worldRankInfo.rankPoint_, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_POINT ) ).ToString();

            rankItemControl.SetRankInfo( rankText, contents, pointText );

            rankItemList_.Add( newItemObject );
        }

        // After adding rows, the grid is relaid out, the scroll view goes back to its start and
        // the scrollbar is set to 0.
        grid_.Reposition();
        rankListPanel_.ResetPosition();

        scrollBar_.value = 0f;
    }

    /// <summary>
    /// This builds rows the same way as AddRankItem, except the first label is the position number
    /// plus a suffix instead of the rank name.
    /// </summary>
    public void AddTotalRankItem()
    {
        for( int i=0; i<GlobalManager.Instance.worldNationRankList_g.Count; i++ )
        {
            WorldRankListInfo worldRankInfo = GlobalManager.Instance.worldNationRankList_g[i];

            GameObject newItemObject = GameObject.Instantiate( rankItem_, new Vector3( 0f, 0f, 0f ), Quaternion.identity ) as GameObject;
            newItemObject.transform.parent = grid_.transform;
            newItemObject.transform.localScale = new Vector3( 1f, 1f, 1f );

            WorldRankListItemControl rankItemControl = newItemObject.GetComponent<WorldRankListItemControl>();

            int			rankIndex;
            string		rankText = string.Empty;
            string		contents;
            string		pointText = string.Empty;

            rankIndex = i+1;

            gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
            // For example, i = 0 gives "1 <position suffix>".
            rankText = gameUIManager_.stringBuilder_.AppendFormat( "{0} {1}", rankIndex, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_POSITION ) ).ToString();

            contents = worldRankInfo.name_;

            gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
            pointText = gameUIManager_.stringBuilder_.AppendFormat( "{0}{1}", worldRankInfo.rankPoint_, GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_WORLD_RANK_POINT ) ).ToString();

            rankItemControl.SetRankInfo( rankText, contents, pointText );

            rankItemList_.Add( newItemObject );
        }

        grid_.Reposition();
        rankListPanel_.ResetPosition();

        scrollBar_.value = 0f;
    }

    public void AddRankHelpItem()
    {
        int         helpItemCount;
        int         startTableIndex;
        // This always shows 20 rows, read from worldNationRankTable_g[1] through [20]. Index 0 is
        // skipped, and the table must provide all of those keys.
        helpItemCount = 20;
        startTableIndex = 1;

        for( int i=0; i<helpItemCount; i++ )
        {
            WorldNationRankInfo		rankInfo = GlobalManager.Instance.worldNationRankTable_g[startTableIndex + i];

            // Help rows use the rankHelpItem_ prefab and are filled through SetRankHelpInfo with
            // the rank's name and description.
            GameObject				newItemObject = GameObject.Instantiate( rankHelpItem_, new Vector3( 0f, 0f, 0f ), Quaternion.identity ) as GameObject;
            newItemObject.transform.parent = grid_.transform;
            newItemObject.transform.localScale = new Vector3( 1f, 1f, 1f );

            WorldRankListItemControl rankItemControl = newItemObject.GetComponent<WorldRankListItemControl>();

            int			rankIndex;
            string		rankText = string.Empty;

            rankIndex = i+1;

            gameUIManager_.stringBuilder_.Remove( 0, gameUIManager_.stringBuilder_.Length );
            rankText = gameUIManager_.stringBuilder_.AppendFormat( "{0}. {1}", rankIndex, rankInfo.name_ ).ToString();

            Debug.Log( "rankInfo.desc_ : " + rankInfo.desc_ );

            rankItemControl.SetRankHelpInfo( rankText, rankInfo.desc_ );

            rankItemList_.Add( newItemObject );
        }

        grid_.Reposition();
        rankListPanel_.ResetPosition();

        scrollBar_.value = 0f;
    }


    /// <summary>
    /// This is called by name through Invoke from the Recv methods and HelpButton.
    /// </summary>
    public void ResetUI()
    {
        grid_.Reposition();
    }

    public void RemoveItem()
    {
        // DestroyImmediate takes the rows out of the grid right away, so the Reposition below
        // already lays out the emptied grid.
        for( int i=0; i<rankItemList_.Count; i++ )
        {
            GameObject.DestroyImmediate( rankItemList_[i] );
            rankItemList_[i] = null;
        }

        rankItemList_.Clear();

        grid_.Reposition();
        rankListPanel_.ResetPosition();
        scrollBar_.value = 0f;

    }


    /// <summary>
    /// This is called by name through Invoke 0.5 s after each accepted click, and it releases the
    /// shared click lock.
    /// </summary>
    private void EnableButton()
    {
        bDisableButton_ = false;
    }
}
