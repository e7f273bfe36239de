/*
 * Sets up the title scene and relays the login sequence between the UI and NetworkManager. Awake
 * applies the saved sound setting. Start sizes every camera to the screen ratio, looks up
 * NetworkManager, creates empty team formations and passes this GameObject to SetHandler. The Recv
 * methods chain requests: a new or recovered account is saved and logged in, a successful login
 * clears cached lists and asks for items, the all-data reply sends the login event, and the daily
 * check reply opens the daily UI after a short delay.
 */
using UnityEngine;

public class TitleManager : MonoBehaviour {
    public NetworkManager networkManager_;
    public TitleUIManager titleUIManager_;
	// Use this for initialization
    void Awake ()
    {
        // PlayerPrefs returns 0 for a missing key, so sound is on by default; any non-zero value
        // mutes it.
        if (PlayerPrefs.GetInt("PlaySound") == 0)
        {
            GetComponent<AudioSource>().mute = false;
        }
        else
        {
            GetComponent<AudioSource>().mute = true;
        }
        GoogleIAB.init("YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY");
    }
    void Start()
    {
        Camera[] cameraList = Camera.allCameras;
        // Integer division makes these ratio tests approximate: 1000 by 666 passes the 2:3 test
        // because 1000/3*2 is 666. The size is two thirds of the height over the width, which
        // gives 1.0 for 960 by 640 and about 1.19 for 1920 by 1080.
        if (Screen.height/3*2 == Screen.width)
        { 
            foreach (Camera camera in cameraList)
            { 
                camera.orthographicSize = ((float)Screen.height * 640.0f / 960.0f / (float)Screen.width);
            } 
        } 
        else if (Screen.height/16*9 == Screen.width)
        { 
            foreach (Camera camera in cameraList)
            { 
                camera.orthographicSize = (((float)Screen.height * 640.0f / 960.0f) / (float)Screen.width);
            } 
        } 
        else if (Screen.height / 16 * 10 == Screen.width)
        {
            foreach (Camera camera in cameraList)
            {
                camera.orthographicSize = (((float)Screen.height * 640.0f / 960.0f) / (float)Screen.width);
            }
        }
        else 
        { 
            // Any other ratio keeps orthographicSize and forces the aspect of every camera to 2:3
            // instead.
            foreach (Camera camera in cameraList)
            {
                camera.aspect = (2.0f / 3.0f);
            } 
        }

        // Replaces whatever the inspector assigned. Find returns null when no object has this
        // name, and the next line would then throw.
        GameObject networkObject = GameObject.Find("NetworkManager");
        networkManager_ = networkObject.GetComponent<NetworkManager>();

        // Both formation arrays must hold at least five elements.
        for (int i = 0; i < 5; ++i)
        {
            GlobalManager.Instance.myAvatarInfo_g.teamFormations_[i] = new TeamFormationInfo();
            GlobalManager.Instance.myAvatarInfo_g.worldTeamFormations_[i] = new TeamFormationInfo();
        }
        networkManager_.SetHandler(gameObject);
    }

	public void GoSceneGame()
	{
		Application.LoadLevelAsync("SceneGame");
	}

    public void SendLoginEvent()
    {
        networkManager_.SendLoginEvent();
    }
    public void SendLogin(long uid)
    {
        GlobalManager.Instance.myAvatarInfo_g.uid_ = uid;
        networkManager_.SendLogin(uid);
    }

    public void SendUserGenerate(string nickName, string passWord, byte nationCode)
    {
        networkManager_.SendUserMake(nickName, passWord, nationCode);
    }

    public void SendGeneralList(long lastGeneralDbId)
    {
    }

    public void SendMissionList(byte type, uint lastMissionId)
    {
    }

    public void SendItemList(long lastItemDbId)
    {
    }
    public void RecvUserGenerateSuccess(long uid)
    {
        string uidString = uid.ToString();
        // The uid is saved as a decimal string under "UID" before logging in, and SendLogin sets
        // the global uid again before sending.
        PlayerPrefs.SetString("UID", uidString);
        GlobalManager.Instance.myAvatarInfo_g.uid_ = uid;
        titleUIManager_.nickNameTween_.Play(false);
        SendLogin(uid);
    }
    public void RecvUserRecorverySuccess(long uid)
    {
        string uidString = uid.ToString();
        PlayerPrefs.SetString("UID", uidString);
        GlobalManager.Instance.myAvatarInfo_g.uid_ = uid;
        titleUIManager_.nickNameTween_.Play(false);
        SendLogin(uid);
    }
    public void RecvUserRecorveryFail()
    {
        titleUIManager_.ShowPopup(
            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_NO_CLEAR), 
            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_USER_RECOVERY),
            true);
    }

    public void RecvDailyCheckSuccess()
    {
        // CheckDailyToday is invoked by name after 0.3 seconds, so its name must not change.
        Invoke("CheckDailyToday", 0.3f);
    }

    public void RecvLoginSuccess()
    {
        // These cached lists are emptied before the item list is requested from id 0, so they
        // refill from empty.
        GlobalManager.Instance.networkGeneralUnitList_g.Clear();
        GlobalManager.Instance.myItemList_g.Clear();
        GlobalManager.Instance.networkNormalQuestClearList_g.Clear();
        GlobalManager.Instance.networkSpecialQuestClearList_g.Clear();
        GlobalManager.Instance.networkSecretQuestClearList_g.Clear();
        GlobalManager.Instance.networkNationQuestClearList_g.Clear();
        
        GlobalManager.Instance.networkMissionType_g = 0;
        networkManager_.SendItemList(0);
    }

    public void RecvLoginAllDataSuccess()
    {
        SendLoginEvent();
    }

    public void CheckDailyToday()
    {
        titleUIManager_.CheckDailyToday();
    }

    public void RecvMissionListSuccess()
    {
    }

    public void RecvGeneralListSuccess(long lastGeneralDbId)
    {
    }

    public void ShowPopupNetworkError()
    {
        titleUIManager_.ShowPopup(
            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_NETWORK_ERROR),
            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_NETWORK_ERROR),
            true);

    }
    public void ShowPopupAlreayId()
    {
        titleUIManager_.ShowPopup(
            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_TITLE_GENERATE_ID),
            GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_MSG_ALREADY_USE_ID),
            true);
    }
}
