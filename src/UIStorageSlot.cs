using UnityEngine;

/// <summary>
/// Item slot that can be bound to an item storage such as the character's backpack.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot;

	/// <summary>
	/// Get the observed item -- the item that should be displayed.
	/// </summary>

	override protected InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	/// <summary>
	/// Helper function -- retrieve the item in the slot.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
