/*
	Shared logic for level change and GUI separate from IRope system
*/
using UnityEngine;

/// <summary>
/// Keys 1-4 load build indices 0-3, one less than the key's digit.
/// </summary>
public class LogicGlobal : MonoBehaviour 
{
	void Start () 
	{
	}

	/// <summary>
	/// Called from the sample scenes' OnGUI handlers, so this scene-switch hint appears above each
	/// scene's own labels.
	/// </summary>
	public static void GlobalGUI()
	{
		GUILayout.Label("Press 1-4 to select different sample scenes");
		GUILayout.Space(20f);
	}
	
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Alpha1))
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(0);
		}
		if (Input.GetKeyDown(KeyCode.Alpha2))
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		}
		if (Input.GetKeyDown(KeyCode.Alpha3))
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(2);
		}
		if (Input.GetKeyDown(KeyCode.Alpha4))
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(3);
		}
	}
}
