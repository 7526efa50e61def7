using UnityEngine;
using VacuumShaders.CurvedWorld;

public class PlayerControl : MonoBehaviour {
    private LayerMask layer_include;

	// Use this for initialization

	void Start () {

        //set pivot point for world curvature
        GameObject.Find("gameexecuter").GetComponent<CurvedWorld_Controller>().pivotPoint = gameObject.transform;
        // This mask includes only layer 15, so the ray hits only colliders on that layer.
        layer_include = 1 << 15;
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Globals.menu_open == 1)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // If the ray misses, the piece stays where it is.
            if (Physics.Raycast(ray, out hit, 100.0f, layer_include))
            {
                transform.position = new Vector3(hit.point.x, Globals.MidHeight, hit.point.z);
            }
        }
    }
}
