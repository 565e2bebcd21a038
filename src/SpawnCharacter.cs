/*
 * Tracks one side of a battle: its living units in alives, a base object with its own health and
 * animator, and finalTarget, the Hp its units can also aim at. Adding or removing a unit makes the
 * opposite side in GameManager.level retarget. The target queries mix nearby units with
 * finalTarget. Restart or ShowBase restores health, and every range query returns the same shared
 * targets list.
 */
using Dalsaza.Client.Sound;
using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData.Sound;
using System.Collections.Generic;
using UnityEngine;
public class SpawnCharacter : Hp
{
    public bool isEnemy;
    /// <summary>
    /// alives and count change together through Add, Remove and Restart; the loops use count as
    /// their bound.
    /// </summary>
    public List<Characater> alives = new List<Characater>();
    public int count;
    public Hp finalTarget;
    public GameObject baseObj;
    public Animator baseAni;
    public Vector2 pivotBase =new Vector2(-0.5f,0);
    public Sfx destoryBase_sfx;
    public virtual void Awake()
    {

    }
    public virtual void Start()
    {

    }
    private void LateUpdate()
    {
    }
    public virtual void Restart()
    {
        for (int a = 0, aCount = alives.Count; a < aCount; a++)
            alives[a].Hide();
        ResetHp();
        alives.Clear();
        count = 0;
        gameObject.SetActive(true);
    }

    public void SetFinalTarget(Hp _target)
    {
        finalTarget = _target;
    }

    /// <summary>
    /// Each arrival makes the opposing side refresh its targets, so that side considers the new
    /// unit at once.
    /// </summary>
    public virtual void Add(Characater _unit)
    {
        alives.Add(_unit);
        count++;
        if (isEnemy)
            GameManager.level.friend.FindTarget();
        else
            GameManager.level.enemy.FindTarget();
    }
    public virtual void Remove(Characater _unit)
    {
        if (alives.Remove(_unit))
        {
            count--;
            if (isEnemy)
                GameManager.level.friend.FindTarget();
            else
                GameManager.level.enemy.FindTarget();
        }
    }
    private int indexCash;
    private float distanceCash = 10000;
    private float distance;
    /// <summary>
    /// Finds the nearest living unit, then returns finalTarget instead if it is strictly closer.
    /// With no units the cap is 10000, so finalTarget is returned whenever it is within that
    /// distance; null comes back only when neither applies.
    /// </summary>
    public Hp FindNearTarget(Vector2 _pos)
    {
        indexCash = -1;
        distanceCash = 10000;
        for (int a = 0; a < count; a++)
        {
            distance = Vector2.Distance(_pos, alives[a].transform.position);
            if (distance < distanceCash)
            {

                indexCash = a;
                distanceCash = distance;
            }
        }

        if (finalTarget!=null && Vector2.Distance(_pos, finalTarget.transform.position) < distanceCash)
        {
            return finalTarget;
        }
        if (indexCash == -1)
            return null;
        return alives[indexCash];
    }
    List<Hp> targets = new List<Hp>();
    /// <summary>
    /// Returns the shared targets list, refilled on each call; finalTarget is included when it is
    /// within range.
    /// </summary>
    public List<Hp> FindNearTargets(Vector2 _pos, float _distance)
    {
        targets.Clear();
        for (int a = 0; a < count; a++)
        {
            if (Vector2.Distance(_pos, alives[a].transform.position) < _distance)
                targets.Add(alives[a]);
        }

        if ( Vector2.Distance(_pos, finalTarget.transform.position) < _distance)
            targets.Add(finalTarget);
        
        return targets;
    }
    /// <summary>
    /// _arrow true keeps targets strictly to the right of _pos (larger x), and false keeps those
    /// strictly to the left. For example, from x 2 a unit at x 3 counts only when _arrow is true.
    /// </summary>
    public List<Hp> FindNearTargetsFront(Vector2 _pos, float _distance, bool _arrow)
    {
        targets.Clear();
        for (int a = 0; a < count; a++)
        {
            if (Vector2.Distance(_pos, alives[a].transform.position) < _distance)
            {
                if (_arrow)
                {
                    if (alives[a].transform.position.x > _pos.x)
                        targets.Add(alives[a]);
                }
                else 
                {
                    if (alives[a].transform.position.x < _pos.x)
                        targets.Add(alives[a]);
                }
            }
        }

        if (Vector2.Distance(_pos, finalTarget.transform.position) < _distance)
        {
            if (_arrow)
            {
                if (finalTarget.transform.position.x > _pos.x)
                    targets.Add(finalTarget);
            }
            else
            {
                if (finalTarget.transform.position.x < _pos.x)
                    targets.Add(finalTarget);
            }
        }

        return targets;
    }
    public override void Hit()
    {
        baseAni.Play("Damage");
    }
    public override void Dead()
    {
        baseAni.Play("Destory");
        Singleton<SoundController>.Instance.Play((int)destoryBase_sfx);
    }

    public void DamageUnit()
    {
        for (int a = 0; a < count; a++)
            alives[a].Fire();
    }

    /// <summary>
    /// After each unit is refreshed, finalTarget's health is checked too.
    /// </summary>
    public void UpdateState()
    {
        for (int a = 0; a < count; a++)
            alives[a].UpdataDamage();

        finalTarget.ChekHp();
    }
    public void FindTarget()
    {
        for (int a = 0; a < count; a++)
            alives[a].FindTarget();
    }
    public void Hide()
    {
        gameObject.SetActive(false);
        baseObj.SetActive(false);
    }

    /// <summary>
    /// Replaces any previous base instance and places it at pivotBase relative to this object. Its
    /// animator is rebound so it starts fresh, and health is restored.
    /// </summary>
    public void ShowBase(GameObject _base)
    {
        if (baseObj != null)
        {
            Destroy(baseObj);
            baseObj = null;
        }
        baseObj = Instantiate(_base, transform);
        baseObj.transform.localPosition = Vector2.zero+ pivotBase;
        baseAni = baseObj.GetComponent<Animator>();
        baseAni.Rebind();
        ResetHp();
    }

}
