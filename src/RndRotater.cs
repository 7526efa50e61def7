/*
 * Gives the object a random starting orientation and then spins it steadily around its local Z
 * axis at Rotate degrees per second.
 */
using UnityEngine;

public class RndRotater : MonoBehaviour {

    public float Rotate = 300f;
	

    void Start ()
    {
        Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000f);
        transform.rotation = Random.rotation;
    }
	
	// Update is called once per frame
	void Update ()
    {
        transform.Rotate(0, 0, Rotate * Time.deltaTime, Space.Self);
	}
}
