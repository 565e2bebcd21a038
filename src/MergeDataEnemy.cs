/*
 * Asset listing enemy soldiers, each pairing a position with MergeSoldierData.
 */
using UnityEngine;
[CreateAssetMenu(fileName = "Enemy ", menuName = "Castle/Merge/DataEnmy")]
public class MergeDataEnemy : ScriptableObject
{
    public Soldier[] soldiers;
    [System.Serializable]
    public class Soldier
    {
        public Vector2 pos;
        public MergeSoldierData soldier;
    }

}
