using UnityEngine;

// Class for a menu node on the "Universe.unity" scene.
// Attach it to a GameObject you can use for configuring the name of the scene
// you want to jump to.
public class MenuNode : MonoBehaviour
{
	// The name of a scene as it appears in the build settings, under "File -> Build Settings"
	public string sceneName;
}
