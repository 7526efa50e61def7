using UnityEngine;

public class MoveEffect : MonoBehaviour {

    public float Speed = 25f;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along its own forward axis at Speed units per second.
        transform.position = transform.position + (transform.TransformDirection(new Vector3(0, 0, Speed * Time.deltaTime)));
    }
}
