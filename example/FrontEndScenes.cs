using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The R_ front end: scene "Game" and the scene R_LoadMain sits in ("LoadMain").
    public static class FrontEndScenes
    {
        public static void Build(string name) { }
    }
}
