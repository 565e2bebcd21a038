using Dalsaza.Helper.Singleton;
using Dalsaza.SpecialData.Language;

namespace Dalsaza.system.Language
{
    /// <summary>
    /// Gives the current language's text for a key (the key's enum name).
    /// </summary>
    public class LanguageController : Singleton<LanguageController>
    {
        public LanguageData current;

        public string GetString(System.Enum _key)
        {
            return current.Get(_key.ToString());
        }
    }
}
