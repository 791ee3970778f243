// Stand-in for NGUI's inventory example system, written from its callers in src/: items, the item
// database, equipment, item slots and labels. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Head, Body }

	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 1;
}

public class InvGameItem
{
	public enum Quality { Broken, Cracked, Worn, Plain, Sound, Fine, Keen, Superior, Rare, Heroic, Epic, Mythic }

	public int id;
	public InvBaseItem baseItem;
	public Quality quality;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.id = id;
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The databases in the scene.</summary>
	public static List<InvDatabase> list { get { return FindObjectsOfType(typeof(InvDatabase)).Cast<InvDatabase>().ToList(); } }

	/// <summary>An ID is the item's index in the first database; null when there is no such item.</summary>
	public static InvBaseItem FindByID(int id)
	{
		List<InvDatabase> databases = list;
		if (databases.Count == 0 || id < 0 || id >= databases[0].items.Count) return null;
		return databases[0].items[id];
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly InvGameItem[] equipped = new InvGameItem[System.Enum.GetValues(typeof(InvBaseItem.Slot)).Length];

	/// <summary>Puts the item into its slot and returns the item it displaced.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>Puts the item into the slot and returns what was there; an item of another slot comes back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem.slot != slot) return item;
		InvGameItem previous = equipped[(int)slot];
		equipped[(int)slot] = item;
		return previous;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		return equipped[(int)slot];
	}
}

public static class NGUITools
{
	/// <summary>From min to max, both included.</summary>
	public static int RandomRange(int min, int max)
	{
		return Random.Range(min, max + 1);
	}
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

public abstract class UIItemSlot : MonoBehaviour
{
	/// <summary>The item the cursor holds.</summary>
	public static InvGameItem heldItem;
	public UILabel label;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void Update()
	{
		InvGameItem item = observedItem;
		if (label != null) label.text = item != null ? item.baseItem.name : "";
	}

	/// <summary>Swaps the held item with the slot's.</summary>
	void OnClick()
	{
		heldItem = Replace(heldItem);
	}
}
