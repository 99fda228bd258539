/*
 * Builds the Main scene in code: the shared managers, a chapter cube whose six faces start hidden,
 * and a stack of canvas groups for the menu, chapter select, five level panels, settings, language
 * and credits. Only the menu group starts visible. Its *_Central components receive the FadeOut
 * calls, and each hidden panel's Back button calls FadeIn on the component that opened it.
 * BuildAssets must run first because the cube faces index chapterImgs, and Managers.Build must run
 * before the lookups of GPGSMgr and ElecSound.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The Main scene: persistent managers, the main menu, the chapter cube, level panels, settings, language, credits.
    public static class MainScene
    {
        static Material[] chapterImgs;
        static Material side;

        public static void BuildAssets()
        {
            // Five chapter materials named chapter1..chapter5 plus one side material, kept static
            // so every Build reuses them.
            chapterImgs = new Material[5];
            for (int i = 0; i < 5; i++) chapterImgs[i] = new Material { name = "chapter" + (i + 1) };
            side = new Material { name = "cube_side" };
        }

        static CanvasGroup Group(string name, GameObject parent, bool shown)
        {
            GameObject go = B.Go(name, parent);
            go.AddComponent<RectTransform>();
            CanvasGroup g = go.AddComponent<CanvasGroup>();
            // Visible groups are opaque and take clicks; hidden ones are fully transparent and let
            // clicks pass through.
            g.alpha = shown ? 1 : 0;
            g.interactable = g.blocksRaycasts = shown;
            return g;
        }

        public static void Build()
        {
            Managers.Build();
            // Looks up the GPGSMgr object by name, so it depends on Managers.Build above having
            // created it.
            GPGSMgr gpgs = GameObject.Find("GPGSMgr").GetComponent<GPGSMgr>();

            Camera cam = B.Camera();
            cam.transform.position = new Vector3(0, 0, -5);

            GameObject gm = B.Go("GameManager");
            Fading fading = gm.AddComponent<Fading>();
            fading.fadeOutTexture = B.Texture("black");
            GameMgr game = gm.AddComponent<GameMgr>();
            // The ElecSound object also comes from Managers.Build.
            game.elecSound = GameObject.Find("ElecSound");
            game.elecClip = B.Clip("electric_spark");

            LevelExtras.BgEffects();

            UIMgr ui = B.Go("UIMgr").AddComponent<UIMgr>();
            ui.sprites_vib = new[] { B.Sprite("vibrate_on"), B.Sprite("vibrate_off") };

            // The chapter cube: four chapter faces around y, a top and a bottom, shown by LevelSelect_Me.
            GameObject cube = B.Go("MainCube", (Transform)null, "MAINCUBE");
            MainCubeCtrl cubeCtrl = cube.AddComponent<MainCubeCtrl>();
            cubeCtrl.target = B.Go("MainCubeTarget").transform;
            // By index: 0 is the front at z -0.5; 1 the right, turned -90 about y; 2 the back,
            // turned 180; 3 the left, turned 90; 4 the top, turned 90 about x; 5 the bottom,
            // turned -90 about x.
            Vector3[] pos = { new Vector3(0, 0, -0.5f), new Vector3(0.5f, 0, 0), new Vector3(0, 0, 0.5f), new Vector3(-0.5f, 0, 0), new Vector3(0, 0.5f, 0), new Vector3(0, -0.5f, 0) };
            Vector3[] rot = { Vector3.zero, new Vector3(0, -90, 0), new Vector3(0, 180, 0), new Vector3(0, 90, 0), new Vector3(90, 0, 0), new Vector3(-90, 0, 0) };
            Material[] shown = { chapterImgs[0], chapterImgs[1], chapterImgs[2], chapterImgs[4], side, side };
            GameObject[] faces = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                // Faces 0..3 are named and tagged CH1..CH4; faces 4 and 5 are named Top and Bottom
                // and have no tag.
                faces[i] = B.Go(i < 4 ? "CH" + (i + 1) : (i == 4 ? "Top" : "Bottom"), cube, i < 4 ? "CH" + (i + 1) : null);
                faces[i].transform.localPosition = pos[i];
                faces[i].transform.localEulerAngles = rot[i];
                faces[i].AddComponent<MeshRenderer>().sharedMaterial = shown[i];
                B.Box(faces[i], new Vector3(1, 1, 0.01f));
                // Only the four chapter faces get MainCubeChange.
                if (i < 4) faces[i].AddComponent<MainCubeChange>();
                // All faces start inactive; LevelSelect_Me receives the array below.
                faces[i].SetActive(false);
            }
            LevelsState levels = cube.AddComponent<LevelsState>();
            // LevelsState gets all five chapter materials in order, plus the side material as a
            // sixth entry.
            levels.material = new[] { chapterImgs[0], chapterImgs[1], chapterImgs[2], chapterImgs[3], chapterImgs[4], side };
            MainInputCtrl input = B.Go("MainInputCtrl").AddComponent<MainInputCtrl>();
            input.chapterImgs = chapterImgs;
            // Only the four chapter faces, in the same order as CH1..CH4.
            input.quads = new[] { faces[0], faces[1], faces[2], faces[3] };
            MainCameraRay ray = cam.gameObject.AddComponent<MainCameraRay>();
            ray.camera = cam;
            ray.mainCube = cube;

            // The menu: one group that the start, settings and credits buttons fade.
            GameObject canvas = B.Canvas("Canvas");
            canvas.AddComponent<RectTransform>();
            GameObject menu = Group("CanvasMenu", canvas, true).gameObject;
            LevelSelect_Central start = menu.AddComponent<LevelSelect_Central>();
            Setting_Central setting = menu.AddComponent<Setting_Central>();
            Credit_Central credit = menu.AddComponent<Credit_Central>();
            Button bn = B.Button("StartBtn", menu, start, "FadeOut");
            // The start button starts disabled, and GameMgr keeps a reference to it in bn.
            bn.interactable = false;
            game.bn = bn.gameObject;
            B.Button("SettingBtn", menu, setting, "FadeOut");
            B.Button("CreditBtn", menu, credit, "FadeOut");
            B.Button("AchievementBtn", menu, gpgs, "OnClickAchievement").gameObject.AddComponent<AchievementBtnCtrl>();
            B.Button("GooglePlayBtn", menu, gpgs, "OnClickGooglePlay");

            // The chapter select: its panel holds the cube's faces, the back buttons and one title per chapter.
            GameObject select = Group("CanvasLevelSelect", canvas, false).gameObject;
            select.AddComponent<LevelSelect_Me>().childs = faces;
            B.Button("BackBtn", select, start, "FadeIn");
            // These five groups are opaque themselves but sit inside the hidden CanvasLevelSelect,
            // whose alpha of 0 and blocked raycasts apply to them as well.
            Group("Level110_Central", select, true).gameObject.AddComponent<Level110_Central>();
            Group("Level1120_Central", select, true).gameObject.AddComponent<Level1120_Central>();
            Group("Level2130_Central", select, true).gameObject.AddComponent<Level2130_Central>();
            Group("Level3140_Central", select, true).gameObject.AddComponent<Level3140_Central>();
            Group("Level4150_Central", select, true).gameObject.AddComponent<Level4150_Central>();
            LevelSelect_Back back = Group("LevelSelect_Back", select, true).gameObject.AddComponent<LevelSelect_Back>();

            // A panel per chapter with its level buttons.
            string[] panels = { "CanvasLevels1-10", "CanvasLevels11-20", "CanvasLevels21-30", "CanvasLevels31-40", "CanvasLevels41-50" };
            for (int p = 0; p < 5; p++)
            {
                GameObject panel = Group(panels[p], canvas, false).gameObject;
                if (p == 0) panel.AddComponent<Level110_Me>();
                else if (p == 1) panel.AddComponent<Level1120_Me>();
                else if (p == 2) panel.AddComponent<Level2130_Me>();
                else if (p == 3) panel.AddComponent<Level3140_Me>();
                else panel.AddComponent<Level4150_Me>();
                // Panel p holds levels p*10+1..p*10+10; for example, p=2 gives buttons 21..30.
                for (int level = p * 10 + 1; level <= p * 10 + 10; level++)
                {
                    // Each button is named by its number and calls OnClickLevel with that number;
                    // it is tagged LEVELBTN.
                    Button b = B.Button(level.ToString(), panel, ui, "OnClickLevel", level, "LEVELBTN");
                    // A second persistent listener also calls fading's BeginFade with 1 on the
                    // same click.
                    b.onClick.AddPersistentListener(fading, "BeginFade", 1);
                    b.interactable = false;
                }
                // Every level panel's Back calls FadeIn on LevelSelect_Back.
                B.Button("Back", panel, back, "FadeIn");
            }

            // Settings: music, sound effects, vibration, the language button and back.
            GameObject settings = Group("CanvasSetting", canvas, false).gameObject;
            settings.AddComponent<Setting_Me>();
            LanguageSetting lang = settings.AddComponent<LanguageSetting>();
            Button music = B.Button("SoundBtn", settings, ui, "OnClickMusic");
            music.gameObject.AddComponent<SoundBtnCtrl>().sprites = new[] { B.Sprite("music_on"), B.Sprite("music_off") };
            // ui.image_music now points at this settings button's image.
            ui.image_music = music.GetComponent<Image>();
            B.Button("SoundEffectBtn", settings, ui, "OnClickSoundEffect").gameObject.AddComponent<SoundEffectBtnCtrl>().sprites = new[] { B.Sprite("sound_on"), B.Sprite("sound_off") };
            ui.image_vib = B.Button("VibrateBtn", settings, ui, "OnClickVibrate").GetComponent<Image>();
            // Vibration shows the first sprite, vibrate_on, until something changes it.
            ui.image_vib.sprite = ui.sprites_vib[0];
            B.Text("LanguageText", B.Button("LanguageBtn", settings, lang, "OnClickLanguage").gameObject);
            B.Button("Back", settings, setting, "FadeIn");

            GameObject language = Group("CanvasLanguage", canvas, false).gameObject;
            // The language panel's two buttons are also handed to Credit_Me below, together with
            // the pressed and normal sprites.
            Button korean = B.Button("KoreanBtn", language, ui, "OnClickKorean");
            Button english = B.Button("EnglishBtn", language, ui, "OnClickEnglish");
            B.Button("Back", language, lang, "OnClickBack");

            // Credits: a scrolling strip with the Korean and English text.
            GameObject credits = Group("CanvasCredit", canvas, false).gameObject;
            GameObject strip = B.Go("CreditScroll", credits);
            // A 1080 by 3000 strip that holds both credit texts and carries ScrollCredit.
            strip.AddComponent<RectTransform>().sizeDelta = new Vector2(1080, 3000);
            strip.AddComponent<ScrollCredit>();
            Credit_Me me = credits.AddComponent<Credit_Me>();
            me.creditObj_KR = B.Text("CreditKR", strip, "credits_kr").gameObject;
            me.creditObj_ENG = B.Text("CreditENG", strip, "credits_eng").gameObject;
            me.koreanBtn = korean.gameObject;
            me.englishBtn = english.gameObject;
            me.pressedImg = B.Sprite("lang_pressed");
            me.normalImg = B.Sprite("lang_normal");
            B.Button("Back", credits, credit, "FadeIn");
        }
    }
}
