using UnityEngine;

/// <summary>
/// On ItemRoot in the gun shop: shows only the model of the gun selected in the carousel, or
/// hides them all for the items panel.
/// </summary>
public class DisableModelsGun : MonoBehaviour
{
	public static DisableModelsGun Instance;
	public GameObject[] Guns;
	public dfCoverflow Cover;

	void Awake()
	{
		Instance = this;
	}

	public void DisableNonIndexMeshes()
	{
		for (int i = 0; i < Guns.Length; i++)
		{
			Guns[i].SetActive(i == Cover.selectedIndex);
		}
	}

	public void DisableGunsMeshes()
	{
		for (int i = 0; i < Guns.Length; i++)
		{
			Guns[i].SetActive(false);
		}
	}

	// Back from the items panel: the selected gun's model shows again.
	public void EnableGunsMeshes()
	{
		DisableNonIndexMeshes();
	}
}
