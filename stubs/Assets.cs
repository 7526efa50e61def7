// Stand-ins for the bought assets: the rope system (UltimateRope), the curved-world shader
// controller (CurvedWorld_Controller) and the lens flare (DirtyLensFlare). Nothing is drawn; each
// keeps what its callers set.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The rope's nodes are its child objects; regenerating can put them back where they began.</summary>
public class UltimateRope : MonoBehaviour
{
    readonly List<Vector3> startPositions = new List<Vector3>();

    void Awake()
    {
        foreach (var node in transform.children) startPositions.Add(node.localPosition);
    }

    public bool HasDynamicSegmentNodes() { return transform.children.Count > 0; }

    public void Regenerate(bool bResetNodePositions)
    {
        if (!bResetNodePositions) return;
        for (int i = 0; i < startPositions.Count; i++) transform.GetChild(i).localPosition = startPositions[i];
    }
}

public class DirtyLensFlare : MonoBehaviour
{
    public float flareIntensity;
}

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public Transform pivotPoint;
    }
}
