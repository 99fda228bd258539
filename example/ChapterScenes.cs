/*
 * Builds the chapter title-card scene and the ending scene in code. Each starts with
 * Managers.Build, so the shared managers exist before any component here refers to them. The
 * ending keeps one goal effect in a static field across builds, and links its camera, ball, exit
 * and UI components to the objects they drive.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The chapter title cards (Chapter1_Image..Chapter4_Image) and the Ending scene.
    public static class ChapterScenes
    {
        public static void BuildChapterImage(string name)
        {
            // Runs first so the DataMgr, sound and loading managers are already in the scene
            // before the card and GameManager components are added.
            Managers.Build();
            B.Camera();
            GameObject canvas = B.Canvas("Canvas");
            B.Image("ChapterImage", canvas);
            B.Text("ChapterText", canvas).gameObject.AddComponent<ChapterIntroText>();
            GameObject gm = B.Go("GameManager");
            gm.AddComponent<Fading>().fadeOutTexture = B.Texture("black");
            gm.AddComponent<SplashWait>();
            gm.AddComponent<GameMgr>();
            LevelExtras.BgEffects();
        }

        static GameObject goalEffect;

        // The floor she walks on, the exit that shows under her at the goal, the narration and the home button.
        public static void BuildEnding()
        {
            Managers.Build();
            // The effect is made only while the static field is empty. Once the lambda has stored
            // it, later Ending builds skip this and reuse the same object.
            if (goalEffect == null) Host.BuildAssets(() => goalEffect = B.Go("GoalEffect"));
            Camera cam = B.Camera();
            cam.transform.position = new Vector3(0, 2, -6);
            cam.transform.rotation = Quaternion.Euler(15, 0, 0);
            cam.gameObject.AddComponent<Fading>().fadeOutTexture = B.Texture("black");
            cam.gameObject.AddComponent<UnityStandardAssets.ImageEffects.Blur>().enabled = false;
            // The two anchors sit 4 units either side of the origin along x, 8 apart, and are
            // handed to the camera controller as left and right.
            EndingCameraCtrl camCtrl = cam.gameObject.AddComponent<EndingCameraCtrl>();
            camCtrl.left = B.Go("CamLeft");
            camCtrl.left.transform.position = new Vector3(-4, 0, 0);
            camCtrl.right = B.Go("CamRight");
            camCtrl.right.transform.position = new Vector3(4, 0, 0);

            B.Box(B.Go("Floor"), new Vector3(40, 0.02f, 40));
            GameObject ball = B.Go("Alice", (Transform)null, "BALL", 13);
            ball.transform.position = new Vector3(0, 6, 0);
            ball.AddComponent<Animator>();
            B.Go("alice_ani", ball);
            EndingBallCtrl ctrl = ball.AddComponent<EndingBallCtrl>();
            ctrl.shadow = B.Go("Shadow");
            ctrl.point = B.Go("Circle");
            ctrl.point.AddComponent<EndingCircle>();
            ctrl.goalEffect = goalEffect;

            GameObject exit = B.Go("Exit", (Transform)null, "GOAL");
            B.Go("ExitHole", exit);
            B.Go("ExitLight", exit).AddComponent<Light>();
            exit.AddComponent<EndingExitCtrl>();

            GameObject canvas = B.Canvas("Canvas");
            EndingUI ui = canvas.AddComponent<EndingUI>();
            ui.txtObj1 = B.Text("Text1", canvas).gameObject;
            ui.txtObj2 = B.Text("Text2", canvas).gameObject;
            // Uses DataMgr.instance when it is set and otherwise falls back to a scene search, so
            // the button still targets the DataMgr that Managers.Build added above.
            B.Button("HomeBtn", canvas, DataMgr.instance != null ? DataMgr.instance : Object.FindObjectOfType<DataMgr>(), "OpenPausePopup");
        }
    }
}
