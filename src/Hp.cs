using BreakInfinity;
using UnityEngine;

/// <summary>
/// Hit points: the full hp, the current nowHp; Dead is called once when nowHp reaches zero.
/// </summary>
public class Hp : MonoBehaviour
{
    public BigDouble hp;
    public BigDouble nowHp;
    bool dead;

    //------------------------------------------

    public virtual void ResetHp()
    {
        nowHp = hp;
        dead = false;
    }

    public void Hit(BigDouble _damage)
    {
        nowHp -= _damage;
        Hit();
        UpdateHp();
    }

    public void ChekHp()
    {
        if (!dead && nowHp <= 0)
        {
            dead = true;
            Dead();
        }
    }

    public virtual void Hit() { }

    public virtual void Dead() { }

    public virtual void UpdateHp() { }
}
