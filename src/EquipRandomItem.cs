using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example of a script that equips a random item onto the game object's specified Inventory component.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null) return;

		// Draws only from the first database in the list.
		List<InvBaseItem> items = InvDatabase.list[0].items;
		// An empty database does nothing.
		if (items.Count == 0) return;

		int qualityLevels = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem itemData = items[index];

		// The list index, 0 to `Count` minus 1, also serves as the item's ID.
		InvGameItem item = new InvGameItem(index, itemData);
		// Quality runs 0 to 11 because the upper bound is excluded.
		item.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
		item.itemLevel = NGUITools.RandomRange(itemData.minItemLevel, itemData.maxItemLevel);
		equipment.Equip(item);
	}
}
