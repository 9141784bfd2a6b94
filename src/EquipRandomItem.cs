using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This script demonstrates how to add random items to an equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	/// <summary>
	/// The equipment to add the random item to.
	/// </summary>

	public InvEquipment equipment;

	/// <summary>
	/// Create a random item on click.
	/// </summary>

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database, and indexing throws if InvDatabase.list is empty.
		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		// Maximum quality random items can have
		int maxQuality = 12;

		// Pick a random item
		int itemIndex = UnityEngine.Random.Range(0, items.Count);
		var baseItem = items[itemIndex];

		// Create a new item using this baseItem
		var newItem = new InvGameItem(itemIndex, baseItem);

		// Set a random quality
		newItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

		// Assign a random item level to the item
		newItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Finally, equip the new item
		equipment.Equip(newItem);
	}
}
