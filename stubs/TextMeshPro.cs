// Stand-in for the TextMeshPro package (TMPro). It renders nothing: a text is its string, a dropdown
// its selected index.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : MonoBehaviour
    {
        public int value;
    }
}
