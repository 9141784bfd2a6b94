using UnityEngine;

/// <summary>
/// This is really all it takes to awake a system that's inventory-driven.
/// Using this script you can start with a specific set of equipment if you wish.
/// You could use the method below in other scripts to find out what items there are
/// and to equip any number of random items to a specific location.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// ID of the items you want to equip.
	/// </summary>

	public int[] itemIDs;

	/// <summary>
	/// Give the player the items on start.
	/// </summary>

	void Start ()
	{
		// Adds InvEquipment if it is absent. Quality is drawn from 0 to 11 because the integer
		// Random.Range excludes its maximum. Unknown IDs are logged and skipped.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			var equip = GetComponent<InvEquipment>();
			if (equip == null) equip = gameObject.AddComponent<InvEquipment>();

			// Maximum quality random items can have
			int maxQuality = 12;

			// Equip all of the specified items
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				var item = InvDatabase.FindByID(itemID);

				if (item != null)
				{
					var newItem = new InvGameItem(itemID, item);
					newItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
					newItem.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					equip.Equip(newItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// Only this component is removed, even when itemIDs is empty. The equipment stays on the
		// object.
		Destroy(this);
	}
}
