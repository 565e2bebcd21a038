using Dalsaza.SpecialData;
using Dalsaza.Tool.ObjectPool;
using UnityEngine;

/// <summary>
/// One pool of effects per Particle, indexed by the enum.
/// </summary>
public class EffectManager : MonoBehaviour
{
    public ObjectPool<GameObjectPoolDefault>[] pools;

    public void Init()
    {
        for (int a = 0; a < pools.Length; a++)
            pools[a].Init();
    }

    public void Show(Particle _particle, Vector2 _pos)
    {
        pools[(int)_particle].EmptyObject.Show(_pos);
    }
}
