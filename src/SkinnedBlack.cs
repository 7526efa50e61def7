/*
 * Darkens this object's material once its parent part is destroyed. IsSkinned chooses between
 * watching a Detail, which recolors the SkinnedMeshRenderer, and watching a BossDetail, which
 * recolors the MeshRenderer. Stop ends the checks after the first change.
 */
using UnityEngine;

public class SkinnedBlack : MonoBehaviour {
    public GameObject GlobalParent;
    private Detail ParentDet;
    private BossDetail ParentDetBs;
    private bool Stop = false;
    public bool IsSkinned = true;

    void Start () {
        if (IsSkinned)
        {
            ParentDet = GlobalParent.GetComponent<Detail>();
        }
        else
        {
            ParentDetBs = GlobalParent.GetComponent<BossDetail>();
        }
    }
	
	// Update is called once per frame
	void Update () {
        if (!Stop)
        {
            if (ParentDet && ParentDet.Destroyed)
            {
                // Reading material gives this renderer its own material instance, so other objects
                // that share the material are not darkened.
                GetComponent<SkinnedMeshRenderer>().material.SetColor("_Color", new Color(0, 0, 0));
                GetComponent<SkinnedMeshRenderer>().material.SetColor("_EmissionColor", new Color(0, 0, 0));
                Stop = true;
            }

            if (ParentDetBs && ParentDetBs.Destroyed)
            {
                GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(0, 0, 0));
                // Boss parts keep a red emission instead of going fully dark.
                GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", new Color(3.0f, 0, 0));
                Stop = true;
            }
        }
	}
}
