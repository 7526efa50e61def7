using UnityEngine;

/// <summary>
/// On each weapon. An enemy or boss part on layer 12 that is not yet destroyed is damaged on
/// contact; a boss part also counts as a hit.
/// </summary>
public class WeaponCollid : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        foreach (ContactPoint cont in collision.contacts)
        {
            GameObject other = cont.otherCollider.gameObject;
            if (other.layer == 12)
            {
                if (other.GetComponent<Detail>() && !other.GetComponent<Detail>().Destroyed)
                {
                    other.GetComponent<Detail>().Damaged = true;
                }
                else if (other.GetComponent<BossDetail>() && !other.GetComponent<BossDetail>().Destroyed)
                {
                    other.GetComponent<BossDetail>().Damaged = true;
                    other.GetComponent<BossDetail>().BossHit = true;
                }
            }
        }
    }
}
