using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // A blank placeholder level, the same layout for every level name, with the grid size GameMgr.LevelSize gives.
    public static class LevelScene
    {
        public static void BuildAssets() { }
        public static void Build(string name)
        {
            LevelExtras.Build(name);
        }
    }
}
