using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The Main scene: persistent managers, the main menu, the chapter cube, level panels, settings, language, credits.
    public static class MainScene
    {
        public static void BuildAssets() { }
        public static void Build() { }
    }
}
