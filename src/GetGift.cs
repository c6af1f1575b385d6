using UnityEngine;

/// <summary>
/// The reward for downing the helicopter: grenades added to the player's items, saved, and shown
/// on the HUD.
/// </summary>
public class GetGift : MonoBehaviour
{
	public static GetGift Instance;
	public int Grenades = 1;

	void Awake()
	{
		Instance = this;
	}

	public void GetGiftNow()
	{
		ItemStore.Instance.AdditionalItem[0].Capacity += Grenades;
		ItemStore.Instance.SaveItemsParameters();
		MainGuiController.Instance.GrenadeState();
		Debug.Log("Gift: " + Grenades + " grenade(s)");
	}
}
