/*
	The lightweight logic used to to explain the test scene
*/
using UnityEngine;

public class LogicSimpleRopes : MonoBehaviour 
{
	/// <summary>
	/// OnGUI can run several times per frame. The shared header is drawn before the scene-specific
	/// lines.
	/// </summary>
	void OnGUI()
	{
		LogicGlobal.GlobalGUI();
		
		GUILayout.Label("Simple persistent rope test (procedural rope and linkedobjects rope)");
		GUILayout.Label("Move the mouse while holding down the left button to move the camera");
		GUILayout.Label("Use the spacebar to shoot balls and aim for the ropes to test the physics");
		
	}
}
