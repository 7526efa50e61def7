/*
 * Times a pickup and shows its name in the game executer's bonus text every frame, clearing that
 * text when the object is disabled or destroyed. After LifeTime seconds it re-activates the
 * current player's first child. An erase bonus then destroys itself, while a hide bonus
 * regenerates the UltimateRope on its own first child and deactivates. A hide bonus switches
 * itself off in Start and restarts both timers in OnEnable, so it can be shown again and again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using VacuumShaders.CurvedWorld;

public class Bonus : MonoBehaviour
{
    public enum bonus_afterlife
    {
        erase, hide
    }

    public string BnsName;
    public float LifeTime;
    private GameExecuter GmExec;
    public bonus_afterlife bonus_afterlifes;

    // Use this for initialization

    private void Start ()
    {
        GmExec = GameObject.Find("gameexecuter").GetComponent<GameExecuter>();
        if (bonus_afterlifes == bonus_afterlife.erase)
        {
            StartCoroutine(LifeTimeBonus());
        }
        else
        {
            gameObject.SetActive(false);
        }
    }//Start

    private void OnEnable()
    {
        if (bonus_afterlifes == bonus_afterlife.hide)
        {
            // Stopping by name before starting keeps only one copy of each timer running when the
            // object is enabled again.
            StopCoroutine("SmallReset");
            StartCoroutine("SmallReset");
            StopCoroutine("LifeTimeBonus");
            StartCoroutine("LifeTimeBonus");
        }

    }

    private void Update()
    {
        GmExec.BnsText.GetComponent<Text>().text = BnsName;
    }

    IEnumerator LifeTimeBonus()
    {
        yield return new WaitForSeconds(LifeTime);
        GmExec.CurPlayer.transform.GetChild(0).gameObject.SetActive(true);
        if (bonus_afterlifes == bonus_afterlife.erase)
        {
            Destroy(gameObject);
        }
        else
        {
            bool bResetNodePositions = transform.GetChild(0).GetComponent<UltimateRope>().HasDynamicSegmentNodes();
            transform.GetChild(0).GetComponent<UltimateRope>().Regenerate(bResetNodePositions);
            gameObject.SetActive(false);
        }
    }

    IEnumerator SmallReset()
    {
        yield return new WaitForSeconds(0.1f);
        bool bResetNodePositions = transform.GetChild(0).GetComponent<UltimateRope>().HasDynamicSegmentNodes();
        transform.GetChild(0).GetComponent<UltimateRope>().Regenerate(bResetNodePositions);
    }

    void OnDestroy()
    {
        // The null check covers a disable or destroy that happens before Start has looked up the
        // executer.
        if (GmExec != null)
        {
            GmExec.BnsText.GetComponent<Text>().text = string.Empty;
        }
    }

    void OnDisable()
    {
        if (GmExec != null)
        {
            GmExec.BnsText.GetComponent<Text>().text = string.Empty;
        }
    }
}
