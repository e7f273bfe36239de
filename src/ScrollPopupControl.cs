/*
 * Drives a scrollable popup list. AddPopupListItem removes any previous entries, clones one list
 * item per string under the grid, gives each its index, the receiver and a callback name, then
 * lays out the grid and plays the backdrop tween forward. Closing, by button or Escape while
 * shown, plays both tweens backward. Call SetMessageReceiver before AddPopupListItem, because each
 * item takes pReceiver_ when it is created.
 */
using UnityEngine;
using System.Collections.Generic;


public class ScrollPopupControl : MonoBehaviour 
{
	public UIPlayTween backBlockFullTween_;
	public UIGrid grid_;
	public UIScrollBar scrollBar_;
	public UIScrollView scrollPanel_;
	public UIPlayTween popupList_;
	public UILabel popupTitle_;
	public UILabel closeText_;
    
    public GameObject listItem_;
	public GameObject closeButton_;
    public GameObject pReceiver_;

    
    /// <summary>
    /// Gates Escape handling in Update. AddPopupListItem sets it and OnClosePopup clears it.
    /// </summary>
    public bool isShow_;

    public List<GameObject> scrollItemList_ = new List<GameObject>();


	// Use this for initialization
	void Awake () 
	{
        isShow_ = false;

	}

	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(closeButton_).onClick += OnClosePopup;
		closeText_.text = GlobalManager.Instance.GetLocalText( GlobalScript.TEXT_CLOSE);
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Escape only closes a shown popup, so a hidden one does not replay the closing tweens.
		if(Input.GetKeyDown(KeyCode.Escape) && isShow_)
		{
			Debug.Log("aaa");
			// Passing null works because the handler ignores its button argument.
			OnClosePopup(null);
		}
	}

	public void OnClosePopup(GameObject button)
	{
        isShow_ = false;

		popupList_.Play(false);
		backBlockFullTween_.Play (false);
	}


    public void SetMessageReceiver(GameObject receiver)
    {
        pReceiver_ = receiver;
    }

    public void SetPopupTitle(string strTitle)
    {
        popupTitle_.text = strTitle;
    }

	public void AddPopupListItem(List<string> itemList,string strOnFuntion)
	{
        isShow_ = true;

        // Destroy is deferred to frame end, so old entries are taken off the grid before
        // this Reposition.
        DeleteItem();
        scrollItemList_.Clear();

        for (int i = 0; i < itemList.Count; ++i)
        {
            GameObject newList = Instantiate(listItem_, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            // Parenting under the grid lets Reposition lay the item out. Scale is reset afterwards
            // so the clone keeps unit scale under its new parent.
            newList.transform.parent = grid_.gameObject.transform;
            newList.transform.localScale = new Vector3(1, 1, 1);
            
            PopupListItemControl item_ = newList.GetComponent<PopupListItemControl>();

            item_.GetComponent<PopupListItemControl>().slotText_.text = itemList[i].ToString();
            // The index is the string's position in itemList, so the third string gets 2.
            item_.GetComponent<PopupListItemControl>().slotIndex_ = i;
            item_.GetComponent<PopupListItemControl>().pReceiver_ = pReceiver_;
            item_.GetComponent<PopupListItemControl>().strOnFunction_ = strOnFuntion;

            scrollItemList_.Add(newList);
        }
		grid_.Reposition();
		backBlockFullTween_.Play (true);
	}


	public void ResetPosition()
	{
		scrollPanel_.ResetPosition();
	}

    private void DeleteItem()
    {
        for (int i = 0; i < scrollItemList_.Count; ++i)
        {
            scrollItemList_[i].transform.parent = null;
            Destroy(scrollItemList_[i]);
        }
        grid_.Reposition();
        scrollPanel_.ResetPosition();
        // Returns the scrollbar to 0 so the next list starts from the scroll start.
        scrollBar_.value = 0.0f;
    }
}
