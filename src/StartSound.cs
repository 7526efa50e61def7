/*
 * Loops a timed show. Each run plays the skeleton animation and the music clip, and three
 * coroutines fire after NoiseTime, NoiseTime2 and NoiseTime3 seconds to switch the SpeakNoise
 * jitter, the smoke emission and the lens flare. When the clip ends, Update resets these and sets
 * LetsPlay so that the next frame starts another run.
 */
using UnityEngine;
using System.Collections;

public class StartSound : MonoBehaviour
{
    public float NoiseTime;
    public float NoiseTime2;
    public float NoiseTime3;
    public GameObject Skeleton;
    public GameObject[] noisearray;
    public GameObject Smoke;
    public GameObject _cam;
    private AudioSource music;
    private bool LetsPlay = false;
    private bool IsPlaying = false;

    // Use this for initialization
    void Start () {
        music = GetComponent<AudioSource>();

        for (int i = 0; i <= noisearray.Length - 1; i++)
        {
            noisearray[i].GetComponent<SpeakNoise>().LetsNoise = false;
        }
        // Playback begins on the first Update, not here.
        LetsPlay = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (LetsPlay)
        {
            Skeleton.GetComponent<Animation>().Play();
            music.PlayOneShot(music.clip);
            StartCoroutine(NoisePreTime());
            StartCoroutine(NoisePreTime2());
            StartCoroutine(NoisePreTime3());
            LetsPlay = false;
            IsPlaying = true;
        }

        // IsPlaying ensures the end-of-clip reset runs only after a run has begun.
        if (IsPlaying && !music.isPlaying)
        {
            IsPlaying = false;
            LetsPlay = true;
            Skeleton.GetComponent<Animation>().Stop();
            Smoke.GetComponent<ParticleSystem>().emissionRate = 0;
            for (int i = 0; i <= noisearray.Length - 1; i++)
            {
                noisearray[i].GetComponent<SpeakNoise>().LetsNoise = false;
                // Halving undoes the doubling from NoisePreTime2, so each loop starts from the
                // same power.
                noisearray[i].GetComponent<SpeakNoise>().power = noisearray[i].GetComponent<SpeakNoise>().power / 2;
            }
        }
	}

    IEnumerator NoisePreTime()
    {
        yield return new WaitForSeconds(NoiseTime);
        for (int i = 0; i <= noisearray.Length - 1; i++)
        {
            noisearray[i].GetComponent<SpeakNoise>().LetsNoise = true;
        }
        _cam.GetComponent<DirtyLensFlare>().flareIntensity = 0.39f;
    }

    IEnumerator NoisePreTime2()
    {
        yield return new WaitForSeconds(NoiseTime2);
        for (int i = 0; i <= noisearray.Length - 1; i++)
        {
            // The jitter grows stronger for the later part of the clip.
            noisearray[i].GetComponent<SpeakNoise>().power = noisearray[i].GetComponent<SpeakNoise>().power * 2;
        }
        Smoke.GetComponent<ParticleSystem>().emissionRate = 5;
        _cam.GetComponent<DirtyLensFlare>().flareIntensity = 1.31f;
    }

    IEnumerator NoisePreTime3()
    {
        yield return new WaitForSeconds(NoiseTime3);
        for (int i = 0; i <= noisearray.Length - 1; i++)
        {
            noisearray[i].GetComponent<SpeakNoise>().LetsNoise = false;
        }
        _cam.GetComponent<DirtyLensFlare>().flareIntensity = 0;
    }
}
