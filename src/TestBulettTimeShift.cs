using UnityEngine;

/// <summary>
/// The sniper's headshot bullet: it flies the shot's distance in slowed time, then restores the
/// time scale and gives the HUD back.
/// </summary>
public class TestBulettTimeShift : MonoBehaviour
{
	public float speed = 100f;
	public float slowTimeScale = 0.2f;

	float distanceLeft;
	float timeScaleBefore;
	bool flying;

	public void SetDistance(float distance)
	{
		distanceLeft = distance;
		timeScaleBefore = Time.timeScale;
		Time.timeScale = slowTimeScale;
		flying = true;
	}

	void Update()
	{
		if (!flying)
			return;
		float step = speed * Time.deltaTime;
		transform.Translate(Vector3.forward * step);
		distanceLeft -= step;
		if (distanceLeft <= 0)
		{
			flying = false;
			Time.timeScale = timeScaleBefore;
			GunController.Instance.BulletCamera(true);
			Destroy(gameObject);
		}
	}
}
