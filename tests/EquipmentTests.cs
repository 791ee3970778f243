using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 19 to 21: the inventory example scripts in the Equipment scene.</summary>
public class EquipmentTests : Play
{
	InvEquipment hero;

	void LoadEquipment()
	{
		Begin(Account.GameState.Career);
		UIItemSlot.heldItem = null;
		Run("load Equipment", "wait 0.05");
		hero = Find<InvEquipment>("Hero");
	}

	[Fact]
	public void EquipItemsEquipsTheListedItemsOnceAndWarnsOfAnUnknownID()
	{
		LoadEquipment();
		InvGameItem sword = hero.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Sword", sword.baseItem.name);
		Assert.InRange(sword.itemLevel, 1, 10);
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.Equal(5, hero.GetItem(InvBaseItem.Slot.Head).itemLevel);
		Assert.Null(hero.GetItem(InvBaseItem.Slot.Shield));
		Assert.Contains("Can't resolve the item ID of 9", console.ToString());
		Assert.Null(hero.GetComponent<EquipItems>());
	}

	static List<InvGameItem> Worn(InvEquipment equipment)
	{
		List<InvGameItem> worn = new List<InvGameItem>();
		foreach (InvBaseItem.Slot slot in System.Enum.GetValues(typeof(InvBaseItem.Slot)))
		{
			if (equipment.GetItem(slot) != null) worn.Add(equipment.GetItem(slot));
		}
		return worn;
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabaseAndNothingWhenItIsEmpty()
	{
		LoadEquipment();
		EquipRandomItem button = Find<EquipRandomItem>("RandomButton");
		button.equipment = new GameObject("Bare").AddComponent<InvEquipment>();
		Run("RandomButton OnClick");
		InvGameItem item = Assert.Single(Worn(button.equipment));
		Assert.Same(InvDatabase.list[0].items[item.id], item.baseItem);

		InvDatabase.list[0].items.Clear();
		button.equipment = new GameObject("Other").AddComponent<InvEquipment>();
		Run("RandomButton OnClick");
		Assert.Empty(Worn(button.equipment));
	}

	[Fact]
	public void EquipmentSlotsShowTheirItemsAndSwapTheHeldItemIn()
	{
		LoadEquipment();
		string shown = Run("show");
		Assert.Contains("WeaponSlot: Sword\n", shown);
		Assert.Contains("HeadSlot: Helmet\n", shown);
		Assert.Contains("EmptySlot: \n", shown);

		Run("WeaponSlot OnClick", "wait 0.05");
		Assert.Equal("Sword", UIItemSlot.heldItem.baseItem.name);
		Assert.Equal("", Find<UILabel>("WeaponSlot").text);
		// A sword does not fit the head, and the empty slot has no equipment: both hand it back.
		Run("HeadSlot OnClick", "EmptySlot OnClick", "wait 0.05");
		Assert.Equal("Sword", UIItemSlot.heldItem.baseItem.name);
		Assert.Equal("Helmet", Find<UILabel>("HeadSlot").text);
		Assert.Equal("", Find<UILabel>("EmptySlot").text);
		Run("WeaponSlot OnClick", "wait 0.05");
		Assert.Null(UIItemSlot.heldItem);
		Assert.Equal("Sword", Find<UILabel>("WeaponSlot").text);
	}
}
