// Small working replacement for the NGUI inventory parts that NGUI's example scripts in src/ call,
// not NGUI itself: items, databases, equipment, storage and slots.
using System;
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>The prefab shown when the item is worn.</summary>
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Poor, Plain, Fair, Good, Fine, Great, Rare, Superb, Heroic, Epic, Legendary }

	public readonly int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	static List<InvDatabase> mList = new List<InvDatabase>();
	public List<InvBaseItem> items = new List<InvBaseItem>();

	public InvDatabase() { mList.Add(this); }

	/// <summary>The live databases.</summary>
	public static List<InvDatabase> list { get { mList.RemoveAll(db => db == null); return mList; } }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			foreach (InvBaseItem item in db.items)
				if (item.id == id)
					return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	InvGameItem[] mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	public InvGameItem GetItem(InvBaseItem.Slot slot) { return mItems[(int)slot]; }

	public InvGameItem Equip(InvGameItem item) { return Replace(item.baseItem.slot, item); }

	/// <summary>Returns the item that the slot held; an item made for another slot comes back unchanged.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot)
			return item;
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		Attach(transform, slot, item != null ? item.baseItem.attachment : null);
		return prev;
	}

	static void Attach(Transform t, InvBaseItem.Slot slot, GameObject prefab)
	{
		InvAttachmentPoint point = t.GetComponent<InvAttachmentPoint>();
		if (point != null && point.slot == slot)
			point.Attach(prefab);
		for (int i = 0; i < t.GetChildCount(); ++i)
			Attach(t.GetChild(i), slot, prefab);
	}
}

public class UIItemStorage : MonoBehaviour
{
	public int maxItemCount = 8;
	List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return slot < mItems.Count ? mItems[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		if (slot < 0 || slot >= maxItemCount)
			return item;
		while (mItems.Count <= slot)
			mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>A click swaps the item that the pointer holds with the slot's item.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public UILabel label;
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() { mDraggedItem = Replace(mDraggedItem); }

	void Update()
	{
		if (label != null)
			label.text = observedItem != null ? observedItem.baseItem.name : "";
	}
}
