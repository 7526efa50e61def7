/*
 * Watches a boss's BossChild counter, which BossDetail lowers as parts are hit, and acts once when
 * it reaches zero or below. It sets the Globals flag for its boss_type, which the Steam
 * achievement script later consumes, and sets EventBSblock. After TimePre seconds a regular boss
 * sets EventWin, while the main boss, which has already started a black fade and the winner
 * message, loads scene_logo. StopFly stops the Mob moving six seconds after Start when StopedBoss
 * is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BossHead : MonoBehaviour {

    public int BossChild;
    public bool MainBoss;
	public bool StopedBoss = true;
	private GameExecuter GmExec;
	private bool Stop;
    private float TimePre;
	public enum boss_type
    {
        none, first, second, Mboss
    }
    public boss_type boss_types;

    // Use this for initialization
    void Start () {
		if (StopedBoss)
		{
			StartCoroutine(StopFly());

		}
		GmExec = GameObject.Find("gameexecuter").GetComponent<GameExecuter>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (BossChild <= 0 & !Stop)
        {
			if (boss_types == boss_type.first)
            {
                Globals.firstBoss = true;
            }
            else if (boss_types == boss_type.second)
            {
                Globals.secBoss = true;
            }
            else if (boss_types == boss_type.Mboss)
            {
                Globals.MainBoss = true;
            }

			GmExec.EventBSblock = true;
			// Stop makes this block run only once; without it the coroutine would be started again
			// every frame.
			Stop = true;
			if (MainBoss)
			{
				TimePre = 14f;
				Globals.GlobalHit = "ABSOLUTE WIN!";
				GmExec._scrFader.FadeSpeed = 0.1f;
				GmExec._scrFader.ToBlack = true;
				GmExec.MAinBossMsg.GetComponent<Text>().text = "WINNER!";
				Globals.winlevabs = true;

			}
			else
			{
				TimePre = 1f;
			}
			StartCoroutine(PreWinBoss());

			
		}
	}//Update

	IEnumerator StopFly()
	{
		yield return new WaitForSeconds(6f);
        GetComponent<Mob>().Speed = 0f;
    }//StopFly

    IEnumerator PreWinBoss()
    {
        yield return new WaitForSeconds(TimePre);
        if (!MainBoss)
        {
            GmExec.EventWin = true;
        }
        else
		{
			SceneManager.LoadScene("scene_logo");
		}

	}//PreWinBoss
}//BossHead
