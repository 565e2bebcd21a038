// Stand-in for TextMesh Pro (TMPro) and RTLTMPro: text components that only hold their text.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }
}

namespace RTLTMPro
{
    public class RTLTextMeshPro : TMPro.TextMeshProUGUI { }
}
