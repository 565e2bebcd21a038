/*
 * Tower component whose only data is an UpgradeData asset stored as its level.
 */
using Dalsaza.Tool.Upgrade;
using UnityEngine;
public class BaseTower : MonoBehaviour
{
    public UpgradeData level;
}
