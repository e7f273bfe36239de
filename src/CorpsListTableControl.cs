using UnityEngine;

/// <summary>
/// Holds one row of four cards in the general list; cardDeckControl_ is indexed by column.
/// </summary>
public class CorpsListTableControl : MonoBehaviour {

	public CardDeckControl[] cardDeckControl_;

	public ScrollItemEventHandler[] eventHandler_;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
