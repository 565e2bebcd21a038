namespace Dalsaza.SpecialData
{
    /// <summary>
    /// The tutorial's steps in the order play meets them; End is the last.
    /// </summary>
    public enum Tutorial
    {
        Start,
        Ready_Make_Soldier,
        Make_First_Soldier,
        Second_Defaet,
        Third_Defaet,
        Four_Defaet,
        Five_Defaet,
        Show_Page_Card,
        Go_Upgrade_Page,
        Show_Upgrade_Again,
        End
    }
}
