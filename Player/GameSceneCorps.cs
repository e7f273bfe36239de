using UnityEngine;

/// <summary>
/// The game scene's data for the corps menu: the general list is on the corps menu's object, its four rows of four cards
/// sit under its wrap content, and each card, with its own click handler, is named by its place
/// (`CorpsList.card[row][column]`), as the scene file would lay them out.
/// </summary>
public static partial class GameScene
{
	static partial void BuildCorps()
	{
		// The general list sits on the corps menu's own object: a card's click (sent to the list's object) reaches both.
		var corps = Find<MenuCorpsUIManager>();
		Object.Destroy(corps.corpsGeneralListManager_.gameObject);
		var list = corps.corpsGeneralListManager_ = corps.gameObject.AddComponent<CorpsGeneralListManager>();
		for (int row = 0; row < list.corpsTableObj_.Length; row++)
		{
			GameObject rowObj = list.corpsTableObj_[row];
			rowObj.transform.SetParent(list.generalWrapContent_.transform, false);
			var table = rowObj.GetComponent<CorpsListTableControl>();
			foreach (CardDeckControl card in table.cardDeckControl_)
				Card(card, "CorpsList.card[" + row + "][" + System.Array.IndexOf(table.cardDeckControl_, card) + "]");
		}

		// The material lists of grow-up and class change: one card a place, the click handler on the place.
		var materials = Find<GeneralHorizontalScrollListManagerEx>();
		foreach (GameObject item in materials.itemObj_)
		{
			item.transform.SetParent(materials.generalWrapContent_.transform, false);
			item.AddComponent<CardDeckControl>().itemEventHandler_ = item.AddComponent<ScrollItemEventHandler>();
		}

		// The card prefab of the team formation's general list: the card and its click handler on its own object
		// (its clones list the generals, each card with its own clone's handler, so a click carries the general's id).
		GameObject prefab = Find<GeneralScrollListManager>().generalItem_;
		prefab.AddComponent<CardDeckControl>().itemEventHandler_ = prefab.AddComponent<ScrollItemEventHandler>();

		// The item list of the equip screen: its rows under its wrap content.
		var items = Find<ItemFormationScrollListManagerEx>();
		foreach (GameObject row in items.itemObj_)
		{
			row.transform.SetParent(items.generalWrapContent_.transform, false);
			row.AddComponent<ItemFormationListItemControl>();
		}

		// The item list of item build-up and item sale: its rows under its wrap content, each with its click handler.
		var manage = Find<ItemManageScrollListManagerEx>();
		foreach (GameObject row in manage.itemObj_)
		{
			row.transform.SetParent(manage.generalWrapContent_.transform, false);
			row.AddComponent<ItemManageListItemControl>();
		}
	}

	/// <summary>A card of a list: its click handler on its own object (as the card prefab holds it), named by its place.</summary>
	static void Card(CardDeckControl card, string name)
	{
		card.gameObject.name = name;
		card.itemEventHandler_ = card.gameObject.AddComponent<ScrollItemEventHandler>();
	}
}
