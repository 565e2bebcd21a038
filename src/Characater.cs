/*
 * A unit of either the battle or the merge board. Born sets its side, mode, position and fallback
 * point: battle units reset hp and pick a target from the opposing spawner, while merge units join
 * MergeManager's friend or enemy list. While the game plays, Update moves the unit toward its
 * target, or the point when there is none, until it is within gun range. Fire hits only a living
 * target in range. Dead hands a merge unit to its ItemMerge; it removes a battle unit from its
 * spawner and hides it, and for an enemy adds the coin reward, a stain and a death effect.
 */
using BreakInfinity;
using Dalsaza.SpecialData;
using Dalsaza.SpecialData.Language;
using Dalsaza.Tool.ObjectPool;
using System;
using UnityEngine;

/// <summary>
/// A unit: walks toward its target (or its target point), stops within gun range and hits on Fire.
/// Battle units belong to a spawner and its pool, merge units to MergeManager's lists.
/// </summary>
public class Characater : Hp, ObjectPoolInterface
{
    public Soldiers Name;
    public Sprite icon;
    public int powerNeeded;
    public bool isEnemy;
    public Gun gun = new Gun();
    public BigDouble coin;
    public float speed = 1;
    public Hp target;
    bool merge;
    /// <summary>
    /// Destination used while target is null.
    /// </summary>
    Vector2 point;

    [Serializable]
    public class Gun
    {
        public BigDouble damage;
        public float fireRate;
        public float range;
    }

    //------------------------------------------

    public void Born(bool _isEnemy, bool _merge, Vector2 _pos, Vector2 _target)
    {
        isEnemy = _isEnemy;
        merge = _merge;
        point = _target;
        transform.position = _pos;
        gameObject.SetActive(true);
        if (merge)
        {
            if (isEnemy)
                GameManager.mergeManager.enemy.Add(this);
            else
                GameManager.mergeManager.friend.Add(this);
            // Merge units skip ResetHp and FindTarget here.
            return;
        }
        ResetHp();
        FindTarget();
    }

    private void Update()
    {
        if (!GameManager.playing)
            return;
        // Stops at gun range rather than at the target: a range-3 archer halts 3 units away,
        // covering at most speed · deltaTime per frame.
        Vector2 to = target != null ? (Vector2)target.transform.position : point;
        if (Vector2.Distance(transform.position, to) > gun.range)
            transform.position = Vector2.MoveTowards(transform.position, to, speed * Time.deltaTime);
    }

    public void FindTarget()
    {
        if (merge)
            target = isEnemy ? GameManager.mergeManager.FindNearPlayerSoldier(transform.position) : GameManager.mergeManager.FindNearEnemySoldier(transform.position);
        else
            target = (isEnemy ? GameManager.level.friend : (SpawnCharacter)GameManager.level.enemy).FindNearTarget(transform.position);
    }

    public void Fire()
    {
        // Out of range or at zero hp, Fire does nothing.
        if (target != null && target.nowHp > 0 && Vector2.Distance(transform.position, target.transform.position) <= gun.range)
            target.Hit(gun.damage);
    }

    public void UpdataDamage()
    {
        ChekHp();
    }

    public override void Dead()
    {
        if (merge)
        {
            // A merge death only hides the child ItemMerge and gives no reward.
            GetComponentInChildren<ItemMerge>().Hide();
            return;
        }
        (isEnemy ? (SpawnCharacter)GameManager.level.enemy : GameManager.level.friend).Remove(this);
        Hide();
        if (isEnemy)
        {
            GameManager.level.AddReward(coin, transform.position);
            GameManager.level.ShowStain(transform.position);
            GameManager.effect.Show(Particle.Soldier_death, transform.position);
        }
    }

    //------------------------------------------

    public void Clear()
    {
        target = null;
    }

    public bool GetState()
    {
        return gameObject.activeSelf;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
