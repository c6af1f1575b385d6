using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

/// <summary>
/// The gun shop's stock, kept across scenes like MainController: the guns (Inventory, the first
/// one owned from the start) and the additional items (slot 0 grenades, slot 1 med kits), their
/// saved state, and the shop's price labels and Buy buttons.
/// </summary>
public class ItemStore : MonoBehaviour
{
	public static ItemStore Instance;

	public List<GunBase> Inventory = new List<GunBase>();
	public List<ItemBase> AdditionalItem = new List<ItemBase>();

	public dfLabel PriceLabel;
	public dfLabel StateLabel;
	public dfButton BuyButton;
	public dfLabel ItemPriceLabel;
	public dfLabel ItemCountLabel;
	public dfButton ItemBuyButton;

	int weaponIndex;
	// What the pending MainController.BuyItem pays for: a gun, or an additional item.
	bool buyingGun;

	void Awake()
	{
		if (Instance)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
		}
		DontDestroyOnLoad(transform.gameObject);

		GetSavedItemsParameters();
		GetSavedAdditionalItem();
	}

	/// <summary>
	/// The shop's labels and buttons belong to the shop scene, so they are found again whenever a
	/// scene that holds them is loaded.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		GameObject price = GameObject.Find("PriceLabel");
		if (price == null)
			return;
		PriceLabel = price.GetComponent<dfLabel>();
		StateLabel = GameObject.Find("StateLabel").GetComponent<dfLabel>();
		BuyButton = GameObject.Find("BuyButton").GetComponent<dfButton>();
		ItemPriceLabel = GameObject.Find("ItemPriceLabel").GetComponent<dfLabel>();
		ItemCountLabel = GameObject.Find("ItemCountLabel").GetComponent<dfLabel>();
		ItemBuyButton = GameObject.Find("ItemBuyButton").GetComponent<dfButton>();
	}

	public void GetSavedItemsParameters()
	{
		for (int i = 0; i < Inventory.Count; i++)
		{
			Inventory[i].Bought = i == 0 || PlayerPrefs.GetInt("GunBought" + i) == 1;
		}
	}

	public void GetSavedAdditionalItem()
	{
		for (int i = 0; i < AdditionalItem.Count; i++)
		{
			AdditionalItem[i].Capacity = PlayerPrefs.GetInt("ItemCount" + i);
		}
	}

	public void SaveItemsParameters()
	{
		for (int i = 0; i < Inventory.Count; i++)
		{
			PlayerPrefs.SetInt("GunBought" + i, Inventory[i].Bought ? 1 : 0);
		}
		for (int i = 0; i < AdditionalItem.Count; i++)
		{
			PlayerPrefs.SetInt("ItemCount" + i, AdditionalItem[i].Capacity);
		}
	}

	public void GetWeaponState(int index)
	{
		weaponIndex = index;
	}

	/// <summary>
	/// The gun shown in the shop is the one the mission will hand out.
	/// </summary>
	public void ReciveCurrentItemInfo()
	{
		GunBase gun = Inventory[weaponIndex];
		MainController.Instance.SetCurrentWeaponToPlay(gun.Damage, gun.Zoom, gun.Capacity);
	}

	/// <summary>
	/// Shows the gun's price or owned state; Play is offered only for an owned gun.
	/// </summary>
	public void ActualInfoStateFromCurrentIndex(int index)
	{
		weaponIndex = index;
		GunBase gun = Inventory[index];
		PriceLabel.Text = "$" + gun.Price;
		StateLabel.Text = gun.Bought ? "Owned" : "Not owned";
		BuyButton.IsVisible = !gun.Bought;
		BuyButton.IsEnabled = !gun.Bought;
		GunChoicer.Instance.PlayButtonState(gun.Bought);
	}

	public void ActualInfoItemFromCurrentIndex(int index)
	{
		ItemPriceLabel.Text = "$" + AdditionalItem[index].Price;
		ItemCountLabel.Text = "" + AdditionalItem[index].Capacity;
	}

	public void RecivedCurrentAdditionalItemInfo()
	{
		int index = GunChoicer.Instance.ItemIndexBase;
		MainController.Instance.SetAdditionalItems(index, AdditionalItem[index].Capacity);
	}

	public void BuyGun()
	{
		buyingGun = true;
		MainController.Instance.BuyItem(Inventory[weaponIndex].Price);
	}

	public void BuyAdditionalItem()
	{
		buyingGun = false;
		MainController.Instance.BuyItem(AdditionalItem[GunChoicer.Instance.ItemIndexBase].Price);
	}

	/// <summary>
	/// MainController.BuyItem has taken the price (buyed) or opened the gold panel: a bought gun
	/// becomes owned, a bought item adds one, and both are saved.
	/// </summary>
	public void BuyItemCallBack(bool buyed)
	{
		if (buyingGun)
		{
			if (buyed)
			{
				Inventory[weaponIndex].Bought = true;
				SaveItemsParameters();
				ActualInfoStateFromCurrentIndex(weaponIndex);
			}
			GunChoicer.Instance.BuyItemCallBack(buyed);
		}
		else if (buyed)
		{
			int index = GunChoicer.Instance.ItemIndexBase;
			AdditionalItem[index].Capacity++;
			SaveItemsParameters();
			ActualInfoItemFromCurrentIndex(index);
			RecivedCurrentAdditionalItemInfo();
			// BuyItem shows Play after any purchase; an item doesn't make the shown gun owned.
			GunChoicer.Instance.PlayButtonState(Inventory[weaponIndex].Bought);
		}
	}

	/// <summary>
	/// Sent by GoldStore with the pack's amount; the billing store sells it under the name that
	/// MainController.Get1KGold pays out; StoreEventHandler takes its answer.
	/// </summary>
	public void GetCurrencies(string amount)
	{
		switch (amount)
		{
			case "10000": StoreInventory.BuyItem("Get_10K"); break;
			case "100000": StoreInventory.BuyItem("Get_100K"); break;
			case "1000000": StoreInventory.BuyItem("Get_1M"); break;
		}
	}
}

[System.Serializable]
public class GunBase
{
	public string Name;
	public string Description;
	public int Price;
	public int Damage;
	public float Zoom;
	public int Capacity;
	public bool Bought;
}

[System.Serializable]
public class ItemBase
{
	public string Name;
	public string Description;
	public int Price;
	// How many the player owns.
	public int Capacity;
	// What one med kit heals.
	public int Damage;
}
