using UnityEngine;

/// <summary>
/// Item slot that is bound to a specific piece of equipment.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Get the observed item -- the item that should be displayed.
	/// </summary>

	override protected InvGameItem observedItem
	{
		// Without equipment the slot shows nothing.
		get { return (equipment != null) ? equipment.GetItem(slot) : null; }
	}

	/// <summary>
	/// Helper function -- retrieve the item in the slot.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// Without equipment the item is handed back unchanged, so nothing is stored.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
