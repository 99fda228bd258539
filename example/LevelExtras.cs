using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // What particular level scenes hold beside the common layout: story pages, tutorials, the special-chapter intro
    // and chapter ambience. LevelScene.Build calls it last.
    public static class LevelExtras
    {
        public static void Build(string name) { }
    }
}
