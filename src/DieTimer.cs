using UnityEngine;

//a simple timer that can be user defined
//through the SecondsToDie float
public class DieTimer : MonoBehaviour 
{
	private float m_fTimer;
	public float SecondsToDie = 10f;

	void Start () 
	{
		m_fTimer = 0f;
	}
	
	void Update () 
	{
		// Scaled time is used, so the timer pauses when timeScale is 0.
		m_fTimer += Time.deltaTime;
		
		// Destroys the whole object, not just this component.
		if (m_fTimer > SecondsToDie)
		{
			GameObject.Destroy(this.gameObject);
		}
	}
}
