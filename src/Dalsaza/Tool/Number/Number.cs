namespace Dalsaza.Tool.Number
{
    /// <summary>
    /// Number helpers.
    /// </summary>
    public class Number
    {
        /// <summary>
        /// An int kept in Data under its key: read on Init, saved when set.
        /// </summary>
        [System.Serializable]
        public class SaveNumber
        {
            public string key;
            int number;

            public void Init(string _key)
            {
                key = _key;
                number = Data.instance.GetInt(key);
            }

            public int value
            {
                get => number;
                set
                {
                    number = value;
                    Data.instance.SetInt(key, number);
                }
            }

            public int GetInt => number;
        }
    }
}
