using UnityEngine;

/// <summary>
/// On each enemy's root, beside Mob. A weapon sets Damaged; the next Update scores the enemy once
/// and leaves the wreck, which does no more damage.
/// </summary>
public class Detail : MonoBehaviour
{
    public bool Damaged;
    public bool Destroyed;
    private Mob mob;

    // Use this for initialization
    void Start ()
    {
        mob = GetComponent<Mob>();
    }

    // Update is called once per frame
    void Update ()
    {
        if (Damaged && !Destroyed)
        {
            Destroyed = true;
            Globals.GlobalScore = Globals.GlobalScore + mob.Score;
            Globals.MobsDestroyed++;
            Globals.MobsDestroyedBool = true;
            // The Globals flag named like the mob type is raised for its achievement; none has no
            // flag.
            var flag = typeof(Globals).GetField(mob.mob_types.ToString());
            if (flag != null) { flag.SetValue(null, true); }
            if (mob.DestroyEffect)
            {
                var DestroyEffectTemp = Instantiate(mob.DestroyEffect);
                DestroyEffectTemp.transform.position = transform.position;
            }
        }
    }//Update
}
