// Stand-in for the FingerGestures input package: the drag gesture, the orbit camera (TBOrbit), the
// samples' UI component, and a host-facing SimulateDrag that plays a one-finger drag.
using System.Collections.Generic;
using UnityEngine;

public enum ContinuousGesturePhase { None, Started, Updated, Ended }

public class DragGesture
{
	public List<FingerGestures.Finger> Fingers = new List<FingerGestures.Finger>();
	public ContinuousGesturePhase Phase;
	public Vector2 Position;
	public Vector2 DeltaMove;   // screen pixels moved since the last event
}

public static class FingerGestures
{
	public class Finger
	{
		public int Index;
		public bool IsMoving;
	}

	const int MoveFrames = 4;
	const float AxisPerPixel = 0.1f;   // "Mouse X"/"Mouse Y" axis per screen pixel, as Unity's default sensitivity

	// Host-facing: a one-finger drag of (dx, dy) screen pixels from the screen centre, over a few frames:
	// touch Began, MoveFrames Moved frames (gesture Started, then Updated), touch Ended (gesture Ended).
	public static void SimulateDrag(float dx, float dy)
	{
		Finger finger = new Finger { Index = 0 };
		Vector2 pos = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 step = new Vector2(dx / MoveFrames, dy / MoveFrames);

		Input.SetTouch(TouchPhase.Began, pos);
		Engine.Frame();

		finger.IsMoving = true;
		for (int i = 0; i < MoveFrames; i++)
		{
			pos += step;
			Input.SetTouch(TouchPhase.Moved, pos);
			Input.SetAxis("Mouse X", step.x * AxisPerPixel);
			Input.SetAxis("Mouse Y", step.y * AxisPerPixel);
			Send(finger, i == 0 ? ContinuousGesturePhase.Started : ContinuousGesturePhase.Updated, pos, step);
			Engine.Frame();
		}

		finger.IsMoving = false;
		Input.SetAxis("Mouse X", 0f);
		Input.SetAxis("Mouse Y", 0f);
		Input.SetTouch(TouchPhase.Ended, pos);
		Send(finger, ContinuousGesturePhase.Ended, pos, Vector2.zero);
		Engine.Frame();
		Input.ClearTouches();
	}

	static void Send(Finger finger, ContinuousGesturePhase phase, Vector2 pos, Vector2 delta)
	{
		DragGesture g = new DragGesture { Phase = phase, Position = pos, DeltaMove = delta };
		g.Fingers.Add(finger);
		foreach (GameObject go in new List<GameObject>(Engine.Objects))
			if (go != null && go.activeInHierarchy)
				go.SendMessage("OnDrag", g, SendMessageOptions.DontRequireReceiver);
	}
}

// Orbit camera: a drag turns its transform (yaw by DeltaMove.x, pitch by DeltaMove.y) times the sensitivities.
public class TBOrbit : MonoBehaviour
{
	public static TBOrbit Instance;
	public float yawSensitivity = 5f;
	public float pitchSensitivity = 5f;
	const float DegreesPerPixel = 0.02f;

	void Awake() { Instance = this; }

	// Starts from the transform's present rotation, so turns made elsewhere (e.g. the host's aim) are kept.
	void OnDrag(DragGesture gesture)
	{
		if (gesture.Phase != ContinuousGesturePhase.Started && gesture.Phase != ContinuousGesturePhase.Updated) return;
		Vector3 e = transform.eulerAngles;
		float pitch = e.x > 180f ? e.x - 360f : e.x;
		float yaw = e.y + gesture.DeltaMove.x * yawSensitivity * DegreesPerPixel;
		pitch = Mathf.Clamp(pitch - gesture.DeltaMove.y * pitchSensitivity * DegreesPerPixel, -89f, 89f);
		transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
	}
}

// The samples' on-screen help and status text.
public class SampleUI : MonoBehaviour
{
	public string helpText = "";
	public string StatusText = "";
}
