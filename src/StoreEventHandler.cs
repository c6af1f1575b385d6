using UnityEngine;
using Soomla.Store;

/// <summary>
/// On the CoreEvents object: takes the shop's gold-pack buttons to the billing store, and the
/// billing store's answers back. Only a paid purchase adds its pack, and the gold is then saved.
/// </summary>
public class StoreEventHandler : MonoBehaviour
{
	void Awake()
	{
		DontDestroyOnLoad(transform.gameObject);
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
	}

	public void GetCurrencies10k()
	{
		ItemStore.Instance.GetCurrencies("10000");
	}

	public void GetCurrencies100k()
	{
		ItemStore.Instance.GetCurrencies("100000");
	}

	public void GetCurrencies1M()
	{
		ItemStore.Instance.GetCurrencies("1000000");
	}

	void onMarketPurchase(string itemId)
	{
		MainController.Instance.Get1KGold(itemId);
		MainController.Instance.SoomlaItemCallback(true);
	}

	void onMarketPurchaseCancelled(string itemId)
	{
		Debug.Log("Purchase cancelled: " + itemId);
		MainController.Instance.SoomlaItemCallback(false);
	}
}
