// Stand-in for TextMeshPro's text and dropdown components: only the members the game's scripts use.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Component
    {
        public string text;
    }

    public class TMP_Dropdown : Component
    {
        public int value;
    }
}
