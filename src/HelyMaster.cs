using UnityEngine;

/// <summary>
/// Brings the helicopter on helicopter missions (EnemyCollector calls it every 30th kill) and
/// forgets it once it is downed. One helicopter flies at a time.
/// </summary>
public class HelyMaster : MonoBehaviour
{
	public static HelyMaster Instance;
	public GameObject HelicopterPrefab;
	public Transform BornPoint;

	GameObject helly;

	void Awake()
	{
		Instance = this;
	}

	public void BornHellycopterNow()
	{
		if (helly == null)
		{
			helly = Instantiate(HelicopterPrefab, BornPoint.position, BornPoint.rotation) as GameObject;
		}
	}

	public void Destroyhelly()
	{
		helly = null;
	}
}
