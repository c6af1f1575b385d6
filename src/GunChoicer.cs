/*
 * Runs a two-step store screen: a gun cover flow comes first, then an item cover flow, and only
 * one of their two panels is enabled and visible at a time. When the gun selection changes, the
 * code refreshes both the gun and item descriptions through ItemStore and hides the models that
 * are not selected. Awake restores the gun index from PlayerPrefs, and GotoNext saves it when
 * moving on to items. Whether the store was opened from the map or the main menu decides if Play
 * can appear and where Back goes.
 */
using UnityEngine;

public class GunChoicer : MonoBehaviour {

	public static GunChoicer Instance;
	
	public dfCoverflow GunCoverFlow;
	public dfCoverflow ItemCoverFlow;
	
	public int indexBase;
	public int CurrentIndex;
	public int ItemIndexBase;
	public int ItemCurrentIndex;
	
	public GameObject Co;
	public dfButton NextButton;
	public dfButton PlayButton;
	
	public dfLabel label;
	public dfLabel ItemLabel;
	
	public bool fromMap;

	public dfPanel itemPanel;
	public dfPanel gunPanel;
	
	public int indexSetter()
	{
		return 0;
	}
	
	void Start()
	{
		// Only the gun cover flow's event is subscribed; its handler also refreshes the item
		// selection.
		GunCoverFlow.SelectedIndexChanged += this.HandleSelectedIndexChanged;
		// One-based form of the zero-based index, e.g. selected index 2 gives 3.
		CurrentIndex = indexBase + 1;
		
		ItemIndexBase = ItemCoverFlow.selectedIndex;
		ItemCurrentIndex = ItemIndexBase + 1;
		
		itemPanel.IsEnabled = false;
		itemPanel.IsVisible = false;
		
		gunPanel.IsEnabled = true;
		gunPanel.IsVisible = true;
	}
	
	void DisableItemPanel()
	{
		itemPanel.IsEnabled = false;
		itemPanel.IsVisible = false;
		
		gunPanel.IsEnabled = true;
		gunPanel.IsVisible = true;
	}
	
	void EnableItemPanel()
	{
		gunPanel.IsEnabled = false;
		gunPanel.IsVisible = false;
		
		itemPanel.IsEnabled = true;
		itemPanel.IsVisible = true;
	}
	
	void HandleSelectedIndexChanged(object sender, int value)
	{
		IndexChanged();
		ItemIndexChanged(); 
		
		DisableModelsGun.Instance.DisableNonIndexMeshes();
	}
	
	void Awake()
	{
		// GetInt returns 0 when "GunIndex" was never saved, so a first visit starts at the first
		// gun.
		GunCoverFlow.selectedIndex = PlayerPrefs.GetInt("GunIndex");
		indexBase = GunCoverFlow.selectedIndex;
		
		// The first description and weapon-state refresh is deferred by half a second instead of
		// run here.
		Invoke("IndexChanged", 0.5f);
		// Must run before the fromMap check below, since it sets the flag.
		GetStoreFrom();
		
		Instance = this;
		
		if(fromMap)
		{
			PlayButton.Enable();
			PlayButton.IsEnabled = true;
			PlayButton.IsVisible = true;
		}
		else if(!fromMap)
		{
			PlayButton.Disable();
			PlayButton.IsEnabled = false;
			PlayButton.IsVisible = false;
		}
	}
	
	public int GetCurrentIndex
	{
		get
		{
			return indexBase;
		}
		set
		{
			indexBase = value;
		}
	}
	
	public void GetStoreFrom()
	{
		// If CurrentStoreFrom is neither value, fromMap keeps whatever value it already had.
		if(MainController.Instance.CurrentStoreFrom == MainController.StoreFrom.fromMap)
		{
			fromMap = true;
		}
		else if(MainController.Instance.CurrentStoreFrom == MainController.StoreFrom.fromMainMenu)
		{
			fromMap = false;
		}

	}
	
	public void PlayButtonSound()
	{
		GUISoundManager.Instance.PlayDoClick("Click");
	}

	void OnLevelWasLoaded(int level)
	{
		GetStoreFrom();
		// Re-sends the stored indexes to ItemStore without re-reading the cover flows.
		ItemStore.Instance.ActualInfoStateFromCurrentIndex(indexBase);
		ItemStore.Instance.ActualInfoItemFromCurrentIndex(ItemIndexBase);
		ItemStore.Instance.RecivedCurrentAdditionalItemInfo();
	}
	
	public void PlayButtonState(bool state)
	{
		// The state argument only counts when opened from the map; from the main menu Play stays
		// hidden whatever state is.
		if(fromMap)
		{
			if(state)
			{
				PlayButton.Enable();
				PlayButton.IsEnabled = true;
				PlayButton.IsVisible = true;
			}
			else if(!state)
			{
				PlayButton.Disable();
				PlayButton.IsEnabled = false;
				PlayButton.IsVisible = false;
			}
		}
		else if(!fromMap)
		{
			PlayButton.Disable();
			PlayButton.IsEnabled = false;
			PlayButton.IsVisible = false;
		}
	}
	
	public void GotoNext()
	{
		GUISoundManager.Instance.PlayDoClick("Click");
		GameObject.Find("ItemRoot").GetComponent<DisableModelsGun>().DisableGunsMeshes();
		EnableItemPanel();
		ItemStore.Instance.RecivedCurrentAdditionalItemInfo();
		// Saving here lets Awake restore this gun the next time the store loads.
		PlayerPrefs.SetInt("GunIndex", indexBase);
	}
	
	public void UserChoiceGun()
	{
		DisableModelsGun.Instance.DisableNonIndexMeshes();
		GUISoundManager.Instance.PlayDoClick("Click");
		Co = GameObject.Find("MainController");
		// Sends the cover flow's own selection rather than indexBase.
		Co.SendMessage("SetGunIndex", GunCoverFlow.selectedIndex);
	}
	
	public void BackToMainMenuOrMap()
	{
		GUISoundManager.Instance.PlayDoClick("Click");
		if(fromMap)
		{
			MainController.Instance.LoadMapScene();
		}
		else
		{
			MainGuiController.Instance.GoToMenuScene();
		}
	}
	
	public void BackToGunStore()
	{
		GUISoundManager.Instance.PlayDoClick("Click");
		DisableModelsGun.Instance.EnableGunsMeshes();
		DisableItemPanel();
		Debug.Log("Back to guns from items");
	}
	
	public void IndexChanged()
	{
		indexBase = GunCoverFlow.selectedIndex;
		CurrentIndex = indexBase + 1;
		
		ItemStore.Instance.GetSavedItemsParameters();
		ItemStore.Instance.GetWeaponState(indexBase);
		
		// Inventory is indexed by cover flow position, so its order must match the cover flow's.
		label.Text = "" + ItemStore.Instance.Inventory[indexBase].Description;
		ItemStore.Instance.ReciveCurrentItemInfo();
		
		ItemStore.Instance.ActualInfoStateFromCurrentIndex(indexBase);

		// Selecting the first entry plays no equip sound.
		if(indexBase != 0)
		{
			GUISoundManager.Instance.PlayDoClick("equip_head01");	
		}
		
		DisableModelsGun.Instance.DisableNonIndexMeshes();
	}
	
	public void ItemIndexChanged()
	{
		ItemIndexBase = ItemCoverFlow.selectedIndex;
		ItemStore.Instance.RecivedCurrentAdditionalItemInfo();
		
		ItemCurrentIndex = ItemIndexBase + 1;
		ItemStore.Instance.GetSavedAdditionalItem();
		// AdditionalItem is indexed by item cover flow position in the same way.
		ItemLabel.Text = "" + ItemStore.Instance.AdditionalItem[ItemIndexBase].Description;
		
		ItemStore.Instance.ActualInfoItemFromCurrentIndex(ItemIndexBase);
		
		if(ItemIndexBase != 0)
		{
			GUISoundManager.Instance.PlayDoClick("equip_head01");	
		}
	}
	
	public void BuyItemCallBack(bool access)
	{
		// A successful buy shows Play only when the store was opened from the map.
		PlayButtonState(access);
	}

	public void Get10kGold()
	{
		// The gold grant itself is handled by whatever receives this message on the object named
		// CoreEvents.
		GameObject.Find("CoreEvents").SendMessage("GetCurrencies10k");
	}
		
	public void Get100kGold()
	{
		GameObject.Find("CoreEvents").SendMessage("GetCurrencies100k");
	}
		
	public void Get1MGold()
	{
		GameObject.Find("CoreEvents").SendMessage("GetCurrencies1M");
	}
}
