using UnityEngine;

// Base class for customizing samples
// You can override GetHelpText and provide your own text, or modify the code if you want
// to assign that to a run-time created text label.
[RequireComponent(typeof(SampleUI))]
public class SampleBase : MonoBehaviour
{
	private SampleUI ui;
	
	
	
	protected virtual string GetHelpText()
	{
		return string.Empty;
	}

	public SampleUI UI
	{
		get { return ui; }
	}
	
	protected virtual void Awake()
	{
		// Cache the UI-component
		this.ui = this.GetComponent<SampleUI>();
	}

	protected virtual void Start()
	{
		// Runs in Start, so UI is already cached from Awake.
		this.ui.helpText = this.GetHelpText();
	}
	
	public static Vector3 GetWorldPos(Vector2 screenPos)
	{
		Ray ray = Camera.main.ScreenPointToRay(screenPos);
		// Finds the ray distance to the z = 0 plane, e.g. origin z -10 and direction z 0.5 give
		// 20.
		float distance = -ray.origin.z/ray.direction.z;
		// The returned point always has z = 0, whatever the camera's depth.
		return ray.GetPoint(distance);
	}
}
