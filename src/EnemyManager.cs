using Dalsaza.Tool.ObjectPool;
using System.Collections;
using UnityEngine;

/// <summary>
/// Enemy side of the battle: its base takes the wave's HP, Play sends the wave's spawns over time,
/// its death wins the round.
/// </summary>
public class EnemyManager : SpawnCharacter
{
    public WaveEnemy data;
    public Vector2 rangeMakeX;
    public Vector2 rangeMakeY;
    ObjectPool<Characater>[] pools = new ObjectPool<Characater>[3];

    //------------------------------------------

    /// <summary>
    /// A pool is built per enemy soldier type on first use, and again when the stage's prefab changes.
    /// </summary>
    public void Init()
    {
        hp = data.hp;
        for (int a = 0; a < pools.Length; a++)
        {
            Characater prefab = GameManager.timeLine.now.nowStage.GetSoldier((WaveEnemy.Type)a, true).prefab;
            if (pools[a] == null || pools[a].prefab != prefab)
            {
                pools[a] = new ObjectPool<Characater>(prefab, null, 10);
                pools[a].HideAll();
            }
        }
    }

    public void Play()
    {
        StartCoroutine(Spawn());
    }

    public void End()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Each spawn entry sends count units of its type, one every delay seconds.
    /// </summary>
    IEnumerator Spawn()
    {
        for (int a = 0; a < data.spawns.Length; a++)
        {
            for (int b = 0; b < data.spawns[a].count; b++)
            {
                yield return new WaitForSeconds(data.spawns[a].delay);
                Characater unit = pools[(int)data.spawns[a].type].EmptyObject;
                Vector2 pos = new Vector2(transform.position.x + Random.Range(rangeMakeX.x, rangeMakeX.y), Random.Range(rangeMakeY.x, rangeMakeY.y));
                unit.Born(isEnemy, false, pos, new Vector2(-pos.x, pos.y));
                Add(unit);
            }
        }
    }

    public override void Dead()
    {
        base.Dead();
        GameManager.level.Win();
    }
}
