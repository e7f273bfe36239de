/*
 * Runs the notice popup through five numbered tabs. Each tab downloads a notice image into both a
 * material and a UITexture, fetches a page whose body becomes the address opened by tapping the
 * image, and dims the selected tab's number sprite. Addresses come from NoticeUrl, which swaps the
 * default host for the NOTICE_SERVER setting when that is set. Start loads only the first image,
 * so openUrl_ stays null until a tab is pressed. The downloads run as coroutines on this
 * MonoBehaviour and write their results into shared fields when they finish.
 */
using UnityEngine;
using System.Collections;

public class NoticeManager : MonoBehaviour {
    public Material noticeImage_;

    public UITexture texture_;
    public UIPlayTween noticeTween_;
    public GameObject pReceiver_;
    public GameObject[] noticeChangeButton_;

    public NetworkManager networkManager_;

    public UISprite[] numberImageImg_;

    public UILabel titleText_;
    public UILabel descText_;
    public UILabel confirmText_;

    public GameObject noticeImageButton_;
    public GameObject confirmButton_;

    string url;

    // NOTICE_SERVER (a setting) is the base of the notice addresses, e.g. http://127.0.0.1:11246;
    // the address in the code stays the default.
    const string DEFAULT_NOTICE_SERVER = "http://203.0.113.10";

    /// <summary>
    /// Keeps everything in defaultUrl after its first DEFAULT_NOTICE_SERVER.Length characters and
    /// puts the trimmed server in front, so defaultUrl must begin with DEFAULT_NOTICE_SERVER.
    /// Trailing slashes are trimmed so the path's own leading slash is not doubled. An unset or
    /// empty setting returns defaultUrl unchanged.
    /// </summary>
    static string NoticeUrl(string defaultUrl)
    {
        string server = System.Environment.GetEnvironmentVariable("NOTICE_SERVER");
        if (string.IsNullOrEmpty(server))
            return defaultUrl;
        return server.TrimEnd('/') + defaultUrl.Substring(DEFAULT_NOTICE_SERVER.Length);
    }
    
    string openUrl_;

    // Use this for initialization
    void Start() {
        url = NoticeUrl("http://203.0.113.10/img/01.png");

        StartCoroutine(Init(url));

        // Tab 1 starts out selected, so its number sprite is dimmed.
        SetAlphaGray(numberImageImg_[0], numberImageImg_[1], numberImageImg_[2], numberImageImg_[3], numberImageImg_[4]);

        UIEventListener.Get(noticeChangeButton_[0]).onClick += NoticeChangeButton1;
        UIEventListener.Get(noticeChangeButton_[1]).onClick += NoticeChangeButton2;
        UIEventListener.Get(noticeChangeButton_[2]).onClick += NoticeChangeButton3;
        UIEventListener.Get(noticeChangeButton_[3]).onClick += NoticeChangeButton4;
        UIEventListener.Get(noticeChangeButton_[4]).onClick += NoticeChangeButton5;
        UIEventListener.Get(noticeImageButton_).onClick += NoticeImageButton;
        UIEventListener.Get(confirmButton_).onClick += ConfirmButton;
    }

    /// <summary>
    /// Waits for the download, then gives the same texture to the material and to the UITexture
    /// before disposing of the request.
    /// </summary>
    IEnumerator Init(string urlinit)
    {
        Debug.Log("LoadNotice");
        WWW www = new WWW(urlinit);
        yield return www;

        noticeImage_.mainTexture = www.texture;
        texture_.mainTexture = www.texture;
        www.Dispose();
    }
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Stores the page's body text. NoticeImageButton opens it only if it parses as an absolute
    /// http or https address.
    /// </summary>
    IEnumerator SetUrlString(string openurl)
    {
        WWW www = new WWW(openurl);
        yield return www;

        openUrl_ = www.text;

        www.Dispose();
    }   
    public void ShowNoticePopup() 
    {
        noticeTween_.Play(true);
        titleText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_OPTION_SLOT_2);
        descText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_NOTICE_POPUP_DESC);
        confirmText_.text = GlobalManager.Instance.GetLocalText(GlobalScript.TEXT_CONFIRM);

    }
    public void NoticeChangeButton1(GameObject button)
    {
        url = NoticeUrl("http://203.0.113.10/img/01.png");
        StartCoroutine(Init(url));

        StartCoroutine(SetUrlString(NoticeUrl("http://203.0.113.10/Notice/notice01.php")));

        SetAlphaGray(numberImageImg_[0], numberImageImg_[1], numberImageImg_[2], numberImageImg_[3], numberImageImg_[4]);
    }

    public void NoticeChangeButton2(GameObject button)
    {
        url = NoticeUrl("http://203.0.113.10/img/02.png");
        StartCoroutine(Init(url));

        StartCoroutine(SetUrlString(NoticeUrl("http://203.0.113.10/Notice/notice02.php")));

        // Each tab passes its own sprite first to SetAlphaGray. The order of the other four does
        // not matter, since all four get the same colour.
        SetAlphaGray(numberImageImg_[1], numberImageImg_[0], numberImageImg_[2], numberImageImg_[3], numberImageImg_[4]);
    }

    public void NoticeChangeButton3(GameObject button)
    {
        url = NoticeUrl("http://203.0.113.10/img/03.png");
        StartCoroutine(Init(url));

        StartCoroutine(SetUrlString(NoticeUrl("http://203.0.113.10/Notice/notice03.php")));

        SetAlphaGray(numberImageImg_[2], numberImageImg_[0], numberImageImg_[1], numberImageImg_[3], numberImageImg_[4]);
    }

    public void NoticeChangeButton4(GameObject button)
    {
        url = NoticeUrl("http://203.0.113.10/img/04.png");
        StartCoroutine(Init(url));

        StartCoroutine(SetUrlString(NoticeUrl("http://203.0.113.10/Notice/notice04.php")));

        SetAlphaGray(numberImageImg_[3], numberImageImg_[1], numberImageImg_[2], numberImageImg_[0], numberImageImg_[4]);


    }

    public void NoticeChangeButton5(GameObject button)
    {
        url = NoticeUrl("http://203.0.113.10/img/05.png");
        StartCoroutine(Init(url));

        StartCoroutine(SetUrlString(NoticeUrl("http://203.0.113.10/Notice/notice05.php")));

        SetAlphaGray(numberImageImg_[4], numberImageImg_[1], numberImageImg_[2], numberImageImg_[3], numberImageImg_[0]);

    }
    public void ConfirmButton(GameObject button)
    {
        noticeTween_.Play(false);
    }

    public void NoticeImageButton(GameObject button)
    {
        System.Uri uri;
        // Before the first fetch finishes, openUrl_ is null and TryCreate fails, so the tap does
        // nothing. Other schemes are ignored as well.
        if (System.Uri.TryCreate(openUrl_, System.UriKind.Absolute, out uri)
            && (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps))
        {
            Application.OpenURL(uri.AbsoluteUri);
        }
    }



    /// <summary>
    /// Dims the first sprite to half brightness at full alpha and resets the other four to white.
    /// The Vector4 values convert implicitly to Color.
    /// </summary>
    public void SetAlphaGray(UISprite sprite1, UISprite sprite2, UISprite sprite3, UISprite sprite4, UISprite sprite5)
    {
        sprite1.color = new Vector4(0.5f, 0.5f, 0.5f, 1.0f);
        sprite2.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        sprite3.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        sprite4.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        sprite5.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
    }
}
