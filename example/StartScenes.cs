/*
 * Builds the logo and splash scenes. Each has a main camera and a GameManager holding Fading with
 * a black texture and a SplashWait. The splash scene also has a canvas with a logo image and a
 * loading screen, and both are handed to SplashWait.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The logo and splash scenes.
    public static class StartScenes
    {
        public static void BuildLogo()
        {
            B.Camera();
            GameObject gm = B.Go("GameManager");
            gm.AddComponent<Fading>().fadeOutTexture = B.Texture("black");
            gm.AddComponent<SplashWait>();
        }

        public static void BuildSplash()
        {
            B.Camera();
            GameObject canvas = B.Canvas("Canvas");
            Image logo = B.Image("Logo", canvas);
            GameObject loading = B.Go("LoadingScreen", canvas);
            B.Text("LoadingText", loading, "Loading...");
            // Because this object starts inactive, print still finds it through FindAny, but click
            // cannot.
            loading.SetActive(false);
            GameObject gm = B.Go("GameManager");
            gm.AddComponent<Fading>().fadeOutTexture = B.Texture("black");
            SplashWait wait = gm.AddComponent<SplashWait>();
            wait.logoImg = logo.gameObject;
            wait.loadingScreen = loading;
        }
    }
}
