using UnityEngine;

public class BKFire : MonoBehaviour
{
	public GameObject bullet;
	// Use this for initialization
	void Start ()
	{
		int i = 5;
		GameObject BulFire = null;
		for (int x = 0; x <= 9; x++)
		{
			// Spawns ten bullets in a row at x = 5, 9, ... 41, with y 1 and z 9.
			BulFire = Instantiate(bullet);
			BulFire.transform.position = new Vector3(i, 1, 9);
			i = i + 4;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
