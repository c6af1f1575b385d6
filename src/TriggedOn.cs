using UnityEngine;

/// <summary>
/// Opens the map's mission window when a mission button is picked.
/// </summary>
public class TriggedOn : MonoBehaviour
{
	public dfPanel Window;

	public void TriggedTween()
	{
		Window.IsEnabled = true;
		Window.IsVisible = true;
		Window.BringToFront();
	}
}
