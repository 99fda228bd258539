/*
 * Builds the two front-end scenes in code. One is a loading scene whose R_LoadMain gets its
 * screen, black image and progress bar. The other is the game scene, with a camera rig, a
 * four-sided level-select cube, menu canvases and R_GameMgr. In the game scene every camera and UI
 * group is created first and then handed to R_GameMgr, and all menu buttons are wired by method
 * name to a single R_UIBtnMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

namespace Example
{
    // The R_ front end: scene "Game" and the scene R_LoadMain sits in ("LoadMain").
    public static class FrontEndScenes
    {
        public static void Build(string name)
        {
            // Only the exact name "LoadMain" picks the loading scene; any other name, null
            // included, builds the game scene.
            if (name == "LoadMain") BuildLoadMain();
            else BuildGame();
        }

        static void BuildLoadMain()
        {
            B.Camera();
            GameObject canvas = B.Canvas("Canvas");
            GameObject loading = B.Go("LoadingScreen", canvas);
            GameObject bar = B.Go("Bar", loading);
            bar.AddComponent<Slider>();
            R_LoadMain load = B.Go("LoadMain").AddComponent<R_LoadMain>();
            load.loadingScreen = loading;
            load.black = B.Image("Black", canvas).gameObject;
            load.bar = bar;
            B.Go("UserData").AddComponent<LoadUserData>();
        }

        static void BuildGame()
        {
            GameObject camParent = B.Go("CameraParent");
            GameObject camMain = B.Camera().gameObject;
            // Parented without keeping world position, so the main camera keeps its local
            // transform and moves with CameraParent, as OutlineCamera does beside it.
            camMain.transform.SetParent(camParent.transform, false);
            camMain.AddComponent<BlurOptimized>();
            camMain.AddComponent<TransparentRay>().enabled = false;
            GameObject camOutline = B.Go("OutlineCamera", camParent);
            camOutline.AddComponent<Camera>();

            // The level-select cube at (10,0,10): one collider per side face, where R_LevelSelectMgr's rays land.
            GameObject cube = B.Go("LevelSelectCube");
            cube.transform.position = new Vector3(10f, 0f, 10f);
            string[] faces = { "Front", "Right", "Back", "Left" };
            for (int i = 0; i < 4; i++)
            {
                GameObject f = B.Go(faces[i], cube);
                // Each face turns a further -90 degrees about y, and its offset (0,0,-0.5) turns
                // with it. i=0 gives (0,0,-0.5), Front; i=1 gives (0.5,0,0), Right; i=2 gives
                // (0,0,0.5), Back; i=3 gives (-0.5,0,0), Left.
                f.transform.localRotation = Quaternion.Euler(0f, -90f * i, 0f);
                f.transform.localPosition = f.transform.localRotation * new Vector3(0f, 0f, -0.5f);
                // The box is thin along the face's local z, so each collider is a 1 by 1 plate
                // lying flat on one side of the unit cube.
                B.Box(f, new Vector3(1f, 1f, 0.02f));
            }
            GameObject target = B.Go("CubeTarget");
            target.transform.position = cube.transform.position;

            GameObject camLevel = B.Go("LevelSelectCamera");
            // Four units from the cube centre along -z, on the same side as the Front face.
            camLevel.transform.position = new Vector3(10f, 0f, 6f);
            camLevel.AddComponent<Camera>();
            camLevel.AddComponent<BlurOptimized>();
            R_LevelSelectInput input = camLevel.AddComponent<R_LevelSelectInput>();
            input.cube = cube;
            input.target = target;

            GameObject canvas = B.Canvas("Canvas");
            B.Image("BackgndImg", canvas);
            R_UIBtnMgr ui = B.Go("UIBtnMgr").AddComponent<R_UIBtnMgr>();
            GameObject mainUI = B.Go("MainUI", canvas, "UI");
            B.Button("StartBtn", mainUI, ui, "OnClickStart");
            B.Button("MenuBtn", mainUI, ui, "OnClickMenu");
            GameObject levelUI = B.Go("LevelSelectUI", canvas, "UI");
            R_LevelSelectMgr levels = B.Go("LevelSelectMgr").AddComponent<R_LevelSelectMgr>();
            levels.bgLeft = B.Image("BgLeft", levelUI).gameObject;
            levels.bgCenter = B.Image("BgCenter", levelUI).gameObject;
            levels.bgRight = B.Image("BgRight", levelUI).gameObject;
            levels.sprites = new Sprite[5];
            levels.boards = new GameObject[5];
            // Index i holds chapter i+1: sprites chapter1..chapter5 and objects Board1..Board5.
            for (int i = 0; i < 5; i++)
            {
                levels.sprites[i] = B.Sprite("chapter" + (i + 1));
                levels.boards[i] = B.Go("Board" + (i + 1));
            }
            B.Button("MenuBtn", levelUI, ui, "OnClickMenu");
            B.Button("HomeBtn", levelUI, ui, "OnClickGoMain");
            GameObject popup = B.Go("PopupMenuUI", canvas, "UI");
            B.Button("ExitBtn", popup, ui, "OnClickMenuExit");
            foreach (string m in new[] { "Music", "Sound", "Vib", "HomePage", "Facebook", "Credit" })
                B.Button(m + "Btn", popup, ui, "OnClick" + m);
            B.Image("FadeImg", canvas).color = Color.black;

            // Created after all the groups and cameras exist, so each field below can be filled
            // with an object already built above.
            R_GameMgr gm = B.Go("GameMgr").AddComponent<R_GameMgr>();
            gm.cameraParent = camParent;
            gm.cameraMain = camMain;
            gm.cameraOutline = camOutline;
            gm.cameraLevelSelect = camLevel;
            gm.mainUI = mainUI;
            gm.levelSelectUI = levelUI;
            gm.popupMenuUI = popup;
            gm.logo_DF = B.Sprite("logo");
            gm.mainBackImg = B.Sprite("main_back");
            gm.levelSelectBackImg = B.Sprite("level_select_back");
            B.Go("GuidelineMgr").AddComponent<R_GuidelineMgr>();
            B.Go("FPSDisplay").AddComponent<FPSDisplay>();
        }
    }
}
