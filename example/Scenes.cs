/*
 * Builds the ordered scene list, where each entry's position is its build index, and routes a
 * scene name to the static method that creates that scene's objects. Assets.Build gathers the
 * prefab builders, and B holds the small constructors they share. Session hands BuildList, Tags,
 * Build and Assets.Build to Host before any scene is loaded, and these static fields are filled
 * once when the type initialises.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Example
{
    // The build list (from the scripts' buildIndex rules) and the builder of each scene.
    public static class Scenes
    {
        /// <summary>
        /// SceneManager.LoadScene(int) and its index check test against Host.BuildList, which
        /// Session sets to this array.
        /// </summary>
        public static readonly string[] BuildList = MakeBuildList();
        /// <summary>
        /// Session copies these names into Host.Tags as a set. The tags given through B.Go, such as
        /// MainCamera in B.Camera, come from this list.
        /// </summary>
        public static readonly string[] Tags = {
            "Untagged", "MainCamera", "BACK", "BALL", "CH1", "CH2", "CH3", "CH4", "CUBE", "DONT", "DOWN", "FRONT",
            "GAMEOVER", "GARBAGE", "GOAL", "LEFT", "LEVELBTN", "LINE", "LINENEW", "MAINCUBE", "MARKING", "MOTHER_PUSH", "NEGATIVE",
            "PLATFORM", "PUSH", "PUSH1", "PUSH2", "PUSH3", "PUSH4", "PUSH5", "RIGHT", "START", "TUT2CTRL", "UI", "UP",
            "WARP1_1", "WARP1_2", "WARP2_1", "WARP2_2", "WARP3_1", "WARP3_2",
            "WARP_POS1_1", "WARP_POS1_2", "WARP_POS2_1", "WARP_POS2_2", "WARP_POS3_1", "WARP_POS3_2" };

        /// <summary>
        /// Three start scenes come first, then for each chapter its image scene and its levels,
        /// then three closing scenes. The level counter carries on across chapters and prints with
        /// two digits. Chapters 1 to 3 get Level01 to Level30 in runs of ten, and chapter 4 gets
        /// Level31 to Level50. That makes 3 + 3×11 + 21 + 3 = 60 names: Main is index 2, Level01 is
        /// 4 and Ending is 57.
        /// </summary>
        static string[] MakeBuildList()
        {
            List<string> l = new List<string> { "Logo_quavoTec", "Splash", "Main" };
            int level = 1;
            foreach (int chapter in new[] { 1, 2, 3, 4 })
            {
                l.Add("Chapter" + chapter + "_Image");
                int count = chapter == 4 ? 20 : 10;
                for (int i = 0; i < count; i++, level++) l.Add("Level" + level.ToString("00"));
            }
            l.Add("Ending");
            l.Add("Game");
            l.Add("LoadMain");
            return l.ToArray();
        }

        /// <summary>
        /// Names are matched exactly or by prefix. Any name starting with Chapter goes to
        /// BuildChapterImage, and any starting with Level goes to LevelScene.Build with the full
        /// name. A name that matches no branch builds nothing and raises no error.
        /// </summary>
        public static void Build(string name)
        {
            if (name == "Logo_quavoTec") StartScenes.BuildLogo();
            else if (name == "Splash") StartScenes.BuildSplash();
            else if (name == "Main") MainScene.Build();
            else if (name.StartsWith("Chapter")) ChapterScenes.BuildChapterImage(name);
            else if (name.StartsWith("Level")) LevelScene.Build(name);
            else if (name == "Ending") ChapterScenes.BuildEnding();
            else if (name == "Game" || name == "LoadMain") FrontEndScenes.Build(name);
        }
    }

    // Placeholder prefabs for Resources.Load and the scenes' inspector fields.
    public static class Assets
    {
        /// <summary>
        /// Runs the three prefab builders in this order. Session passes this method to
        /// Host.BuildAssets before it loads the first scene.
        /// </summary>
        public static void Build()
        {
            Managers.BuildAssets();
            MainScene.BuildAssets();
            LevelScene.BuildAssets();
        }
    }

    // Small helpers that create blank placeholder objects, as a scene file would hold them.
    public static class B
    {
        /// <summary>
        /// Passing false to SetParent keeps the local transform the object was created with. A null
        /// tag leaves the default tag, and layer 0 is Default in the LayerMask table.
        /// </summary>
        public static GameObject Go(string name, Transform parent = null, string tag = null, int layer = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (tag != null) go.tag = tag;
            go.layer = layer;
            return go;
        }
        /// <summary>
        /// A null GameObject parent makes a root object. B.Camera casts null to Transform so that
        /// its call does not become ambiguous between the two overloads.
        /// </summary>
        public static GameObject Go(string name, GameObject parent, string tag = null, int layer = 0)
        {
            return Go(name, parent == null ? null : parent.transform, tag, layer);
        }
        public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }
        // An object with a Canvas, as each UI root of a scene is.
        public static GameObject Canvas(string name, GameObject parent = null)
        {
            GameObject go = Go(name, parent);
            go.AddComponent<Canvas>();
            return go;
        }
        public static Sprite Sprite(string name) { return new Sprite { name = name }; }
        public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
        public static Texture2D Texture(string name) { return new Texture2D { name = name }; }
        public static UnityEngine.UI.Text Text(string name, GameObject parent, string text = "")
        {
            UnityEngine.UI.Text t = Go(name, parent).AddComponent<UnityEngine.UI.Text>();
            t.text = text;
            return t;
        }
        public static UnityEngine.UI.Image Image(string name, GameObject parent)
        {
            return Go(name, parent).AddComponent<UnityEngine.UI.Image>();
        }
        // A button with an image, wired as the scene's onClick: the target's public method, with an argument if given.
        public static UnityEngine.UI.Button Button(string name, GameObject parent, Object target, string method, object argument = null, string tag = null)
        {
            GameObject go = Go(name, parent, tag);
            go.AddComponent<UnityEngine.UI.Image>();
            UnityEngine.UI.Button b = go.AddComponent<UnityEngine.UI.Button>();
            // With a null target no call is added. Otherwise UnityEvent.Invoke looks the method up
            // by name on the target at click time, and a null argument calls it with no
            // parameters.
            if (target != null) b.onClick.AddPersistentListener(target, method, argument);
            return b;
        }
        public static BoxCollider Box(GameObject go, Vector3 size)
        {
            BoxCollider c = go.AddComponent<BoxCollider>();
            c.size = size;
            return c;
        }
        public static Camera Camera(string name = "Main Camera")
        {
            GameObject go = Go(name, (Transform)null, "MainCamera");
            Camera cam = go.AddComponent<Camera>();
            go.AddComponent<AudioListener>();
            return cam;
        }
    }
}
