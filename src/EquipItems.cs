using UnityEngine;

/// <summary>
/// Example script used in the Equipment inventory tutorial that equips the game object's Inventory
/// component with an automatically generated set of items.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			InvEquipment eq = GetComponent<InvEquipment>();
			// Adds the equipment component when it is absent, so items always have a target.
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// The integer `Random.Range` excludes the upper bound, so quality indices run 0 to 11.
			int qualityLevels = 12;

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int itemID = itemIDs[i];
				InvBaseItem item = InvDatabase.FindByID(itemID);

				if (item != null)
				{
					InvGameItem gi = new InvGameItem(itemID, item);
					gi.quality = (InvGameItem.Quality)Random.Range(0, qualityLevels);
					gi.itemLevel = NGUITools.RandomRange(item.minItemLevel, item.maxItemLevel);
					eq.Equip(gi);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}
		// The component removes itself after one run, and equipped items stay on `InvEquipment`.
		Destroy(this);
	}
}
