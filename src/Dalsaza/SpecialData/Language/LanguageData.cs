using UnityEngine;

namespace Dalsaza.SpecialData.Language
{
    /// <summary>
    /// One language's texts, key to text.
    /// </summary>
    public class LanguageData : ScriptableObject
    {
        [System.Serializable]
        public class Text
        {
            public string key;
            public string text;
        }
        public Text[] texts;

        // A key with no text gives the key itself.
        public string Get(string _key)
        {
            for (int a = 0; a < texts.Length; a++)
                if (texts[a].key == _key)
                    return texts[a].text;
            return _key;
        }
    }
}
