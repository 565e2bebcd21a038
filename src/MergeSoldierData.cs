/*
 * Asset giving a merge soldier's character prefab along with its hp and damage as BigDouble
 * values.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Soldier ", menuName = "Castle/Merge/Soldier Data")]
public class MergeSoldierData : ScriptableObject
{
    public Characater character;
    public BreakInfinity.BigDouble hp;
    public BreakInfinity.BigDouble damage;
}
