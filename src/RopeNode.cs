using UnityEngine;

public class RopeNode : MonoBehaviour {
    private GameExecuter GmExec;
    // Use this for initialization
    void Start () {
        GmExec = GameObject.Find("gameexecuter").GetComponent<GameExecuter>();
    }
	
	// Update is called once per frame
	void Update () {
        // While the menu flag is 1, this pins the rope end to the player's position every frame.
        if (Globals.menu_open == 1) transform.GetComponent<Rigidbody>().MovePosition(GmExec.CurPlayer.transform.position);
    }
}
