/*
 * Breaks a boss part loose once another script sets Damaged. It plays the hit sound, hands the
 * part to physics with its collider off, detaches it, throws it with a random explosion impulse
 * and turns its emission red. After that it spawns DestroyEffect at most once. If BossHit is set,
 * it awards 3000 points, raises the boss message flag and decrements BossChild on BSparent's
 * BossHead, which is how that head counts the parts still left.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossDetail : MonoBehaviour
{
    public bool BossHit;
    public GameObject DestroyEffect;
	public bool Damaged;
	public bool Destroyed;
    public GameObject BSparent;
	private GameExecuter GmExec;
    private AudioSource hitAudio;
    private ParticleSystem prtsys; 

    // Use this for initialization
    void Start ()
    {
		// Seeds Unity's random generator from the milliseconds since startup; for example, 2.5 s
		// gives 2500.
		Random.seed = (int)Mathf.Abs(Time.realtimeSinceStartup * 1000);
        hitAudio = GetComponent<AudioSource>();
        prtsys = GetComponent<ParticleSystem>();
        GmExec = GameObject.Find("gameexecuter").GetComponent<GameExecuter>();
	}//Start
	
	// Update is called once per frame
	void Update ()
    {
		if (Damaged && !Destroyed)
        {
            if (hitAudio) { hitAudio.PlayOneShot(hitAudio.clip); }
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Collider>().enabled = false;
            transform.parent = null;
            Destroyed = true;
            // Integer Random.Range excludes the maximum, so the force is 40 to 44, centred up to 3
            // units from the part, with a radius of 9.
            GetComponent<Rigidbody>().AddExplosionForce(Random.Range(40, 45), transform.position + (Random.insideUnitSphere * 3f), 9f, 0f, ForceMode.Impulse);
            if (prtsys) { prtsys.Play(); }
            if (GetComponent<MeshRenderer>()) { GetComponent<MeshRenderer>().material.SetColor("_EmissionColor",new Color(3f,0,0)); }
        }

		if (Destroyed)
        {
            if (DestroyEffect)
            {
                var DestroyEffectTemp = Instantiate(DestroyEffect);
                DestroyEffectTemp.transform.position = gameObject.transform.position;
                DestroyEffect = null;
            }
          

            if (BossHit)
            {
                Debug.Log("BOSS HIT");
                GmExec.BossTextEnabl = true;
                Globals.GlobalScore = Globals.GlobalScore + 3000;
                BossHit = false;
                if (GetComponent<AudioSource>()) { GetComponent<AudioSource>().Play(); }
                BSparent.GetComponent<BossHead>().BossChild--;
            }
            
		}
	}//Update

}//BossDetail
