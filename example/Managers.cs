/*
 * Builds the managers every playable scene needs, plus the two popup templates that DataMgr holds.
 * BuildAssets must run once before Build, because Build only copies the static popup references
 * into the new DataMgr, and without it those fields stay null. Each call to Build creates fresh
 * objects: the sound managers, the loading screen, GPGSMgr and ElecSound, which the other scene
 * builders look up afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The persistent managers and the hum that every playable scene holds, and the popups DataMgr instantiates.
    public static class Managers
    {
        static GameObject popupGoMain, popupExitGame;

        public static void BuildAssets()
        {
            // The first template gets PopupMenuCtrl with its buttons stored; the second gets
            // PopupMenuCtrl2 with its buttons only wired.
            popupGoMain = Popup("PopupGoMain", true);
            popupExitGame = Popup("PopupExitGame", false);
        }

        // A popup: its animator two levels down with a "Text" child, the question and the Yes/No buttons.
        static GameObject Popup(string name, bool goMain)
        {
            GameObject root = B.Canvas(name);
            GameObject panel = B.Go("Panel", root);
            GameObject box = B.Go("Box", panel);
            box.AddComponent<Animator>();
            Text ask = B.Text("Text", box);
            Text yes = B.Text("YesText", box), no = B.Text("NoText", box);
            // Both controller kinds get the same three texts; only PopupMenuCtrl also keeps
            // references to its Yes and No buttons.
            if (goMain)
            {
                PopupMenuCtrl ctrl = root.AddComponent<PopupMenuCtrl>();
                ctrl.askText = ask.gameObject; ctrl.posText = yes.gameObject; ctrl.negaText = no.gameObject;
                // The yes handler is named OnClinkYes on both controllers, and this string has to
                // match that name exactly.
                ctrl.yesBtn = B.Button("YesBtn", box, ctrl, "OnClinkYes").gameObject;
                ctrl.noBtn = B.Button("NoBtn", box, ctrl, "OnClickNo").gameObject;
            }
            else
            {
                PopupMenuCtrl2 ctrl = root.AddComponent<PopupMenuCtrl2>();
                ctrl.askText = ask.gameObject; ctrl.posText = yes.gameObject; ctrl.negaText = no.gameObject;
                B.Button("YesBtn", box, ctrl, "OnClinkYes");
                B.Button("NoBtn", box, ctrl, "OnClickNo");
            }
            return root;
        }

        public static void Build()
        {
            DataMgr data = B.Go("DataMgr").AddComponent<DataMgr>();
            data.popupGoMain = popupGoMain;
            data.popupExitGame = popupExitGame;
            data.sprites_music = new[] { B.Sprite("music_on"), B.Sprite("music_off") };
            data.sprites_sound = new[] { B.Sprite("sound_on"), B.Sprite("sound_off") };

            GameObject sound = B.Go("SoundMgr");
            sound.AddComponent<AudioSource>();
            SoundMgr music = sound.AddComponent<SoundMgr>();
            // Index 0 is bgm_main and indexes 1..4 are bgm_ch1..bgm_ch4.
            music.BGMs = new[] { B.Clip("bgm_main"), B.Clip("bgm_ch1"), B.Clip("bgm_ch2"), B.Clip("bgm_ch3"), B.Clip("bgm_ch4") };

            GameObject effects = B.Go("SoundEffectMgr");
            effects.AddComponent<AudioSource>();
            SoundEffectMgr fx = effects.AddComponent<SoundEffectMgr>();
            fx.die = B.Clip("die"); fx.landing_hard = B.Clip("landing_hard"); fx.landing_soft = B.Clip("landing_soft");
            fx.portal = B.Clip("portal"); fx.goal = B.Clip("goal"); fx.uiTouch = B.Clip("uiTouch"); fx.push = B.Clip("push");
            fx.push_blocked = B.Clip("push_blocked"); fx.fixed_sound = B.Clip("fixed"); fx.rotateSound = B.Clip("rotate");
            fx.endingFootsteps = B.Clip("footsteps");

            GameObject loading = B.Canvas("LoadingCtrl");
            GameObject panel = B.Go("LoadingPanel", loading);
            LoadingCtrl lc = loading.AddComponent<LoadingCtrl>();
            lc.fadeBlack = B.Image("FadeBlack", panel).gameObject;
            lc.bgImg = B.Image("BgImg", panel).gameObject;
            lc.sliderObj = B.Go("Slider", panel);
            lc.sliderObj.AddComponent<Slider>();
            lc.aliceImg = B.Image("AliceImg", panel).gameObject;
            lc.textObj = B.Text("LoadingText", panel, "Loading").gameObject;
            // The loading panel starts hidden, with all its parts already linked to LoadingCtrl.
            panel.SetActive(false);

            B.Go("GPGSMgr").AddComponent<GPGSMgr>();

            GameObject elec = B.Go("ElecSound");
            elec.AddComponent<AudioSource>().clip = B.Clip("electric_noise");
            elec.AddComponent<ElectricNoiseCtrl>();
            // The noise source is also handed to SoundMgr as source_elec, and MainScene later
            // finds it by the name ElecSound.
            music.source_elec = elec;
        }
    }
}
