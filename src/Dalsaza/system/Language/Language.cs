namespace Dalsaza.system.Language
{
    /// <summary>
    /// Text keys of the menus.
    /// </summary>
    public class Language
    {
        public enum Default
        {
            Battle,
            Cards,
            Upgrades,
            Shop
        }
    }
}
