namespace Dalsaza.SpecialData.Language
{
    /// <summary>
    /// The name key of each soldier.
    /// </summary>
    public enum Soldiers
    {
        Soldier_01 = 1000, Soldier_02, Soldier_03,
        Enemy_01 = 1100, Enemy_02, Enemy_03,
        Sword_1 = 2000, Sword_2, Sword_3, Sword_4, Sword_5,
        Bow_1 = 2100, Bow_2, Bow_3, Bow_4, Bow_5,
        Magic_1 = 2200, Magic_2, Magic_3, Magic_4, Magic_5
    }
}
