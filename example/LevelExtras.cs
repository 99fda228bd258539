using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // What particular level scenes hold beside the common layout: story pages, tutorials, the special-chapter intro
    // and chapter ambience. LevelScene.Build calls it last.
    public static class LevelExtras
    {
        static readonly string[] storyLevels = { "Level01", "Level06", "Level11", "Level16", "Level21", "Level26", "Level31", "Level36" };
        static GameObject[] rocks, thunders;
        static GameObject straw, tutController;

        public static void Build(string name)
        {
            if (straw == null) Host.BuildAssets(EffectAssets);
            if (Array.IndexOf(storyLevels, name) >= 0) Story(name);
            if (name == "Level01") Tutorial1();
            else if (name == "Level02") Tutorial2();
            else if (name == "Level04") Guide();
            else if (name == "Level05") Undo();
            else if (name == "Level07") Observation();
            else if (name == "Level41") SpecialIntro();
            Ambience(name);
        }

        // The chapter effects' keeper with its rock, straw and thunder prefabs; it outlives scene loads.
        public static void BgEffects()
        {
            if (straw == null) Host.BuildAssets(EffectAssets);
            BgEffectCtrl bg = B.Go("BgEffectCtrl").AddComponent<BgEffectCtrl>();
            bg.rocks = rocks;
            bg.straw = straw;
            bg.thunders = thunders;
        }

        static void EffectAssets()
        {
            rocks = Enumerable.Range(1, 5).Select(i => Body("Rock" + i, new Vector3(0.08f, 0.08f, 0.08f))).ToArray();
            foreach (GameObject r in rocks) r.AddComponent<RockCtrl>();
            straw = Body("Straw", new Vector3(0.02f, 0.02f, 0.2f));
            straw.AddComponent<StrawCtrl>();
            B.Go("Feather", straw).AddComponent<MotherFeather>();
            thunders = Enumerable.Range(1, 3).Select(i => B.Go("Thunder" + i)).ToArray();
            foreach (GameObject t in thunders)
            {
                t.AddComponent<Light>();
                Thunder1 th = t.AddComponent<Thunder1>();
                th.clip1 = B.Clip("thunder1"); th.clip2 = B.Clip("thunder2"); th.clip3 = B.Clip("thunder3");
            }
            tutController = B.Go("Tut2Ctrl", (Transform)null, "TUT2CTRL");
            tutController.AddComponent<Level02TutCtrl>();
        }

        static GameObject Body(string name, Vector3 size)
        {
            GameObject go = B.Go(name);
            go.AddComponent<MeshRenderer>();
            B.Box(go, size);
            go.AddComponent<Rigidbody>();
            return go;
        }

        // A HUD object of the common layout, active or not.
        static GameObject Hud(string name) { return Session.FindAny(name); }

        static Text Faded(string name, GameObject parent)
        {
            Text t = B.Text(name, parent);
            t.color = new Color(1, 1, 1, 0);
            return t;
        }

        static GameObject Animated(string name, GameObject parent)
        {
            GameObject go = B.Image(name, parent).gameObject;
            go.AddComponent<Animator>();
            return go;
        }

        // The story pages: the panel fades in over the sunk board and each tap shows the next line.
        static void Story(string name)
        {
            GameObject canvas = B.Canvas("StoryCanvas");
            StoryMgr story = canvas.AddComponent<StoryMgr>();
            Image panel = B.Image("StoryPanel", canvas);
            panel.color = new Color(0, 0, 0, 0);
            story.storyPanel = panel.gameObject;
            int lines = name == "Level31" ? 1 : name == "Level36" ? 3 : 2;
            story.StoryImages = Enumerable.Range(1, lines).Select(i => Faded("StoryText" + i, panel.gameObject).gameObject).ToArray();
            story.btn1 = Hud("SoundBtn");
            story.btn2 = Hud("HomeBtn");
            story.btn3 = Hud("RestartBtn");
            story.number = Hud("LevelMeter Panel").transform.GetChild(0).gameObject;
            if (name == "Level11" || name == "Level21" || name == "Level31")
            {
                story.tutImage = B.Image("StoryTutImage", canvas).gameObject;
                B.Button("TutExitBtn", story.tutImage, story, "OnClickExit");
                story.tutImage.SetActive(false);
            }
            GameObject ball = GameObject.FindGameObjectWithTag("BALL");
            B.Go("StartPoint", (Transform)null, "START").transform.position = ball.transform.position;
            if (name == "Level31") B.Go("fixed").transform.position = new Vector3(0.5f, 0.7f, 0);
            if (name == "Level36")
                for (int i = 1; i <= 4; i++) B.Go("fixed" + i).transform.position = new Vector3(-0.75f + 0.5f * (i - 1), 0.7f, 0);
        }

        // Level01's asked turns (right, left, front): the y turns keep her on the start platform, the front turn drops
        // her one cell onto the exit, which takes the front platform's place.
        static void Tutorial1()
        {
            TutorialCtrl t = B.Canvas("TutCanvas").AddComponent<TutorialCtrl>();
            GameObject panel = TutorialPanel(t);
            panel.AddComponent<Level01TutDelay>();
            panel.SetActive(false);
            GameObject.Destroy(ExitAt(1, 90f).Find("FrontPlatform").gameObject);
        }

        // The panel of the first two tutorials, whose controllers hold it under the same field names.
        static GameObject TutorialPanel(dynamic t)
        {
            t.panel = B.Image("TutPanel", ((Component)t).gameObject).gameObject;
            t.tutText = B.Text("TutText", t.panel).gameObject;
            t.continueText = B.Text("ContinueText", t.panel).gameObject;
            t.arrow1 = Animated("Arrow1", t.panel); t.arrow2 = Animated("Arrow2", t.panel); t.arrow3 = Animated("Arrow3", t.panel);
            t.finger = Animated("Finger", t.panel);
            t.character = Animated("TutCharacter", t.panel);
            t.typo = Animated("TutTypo", t.panel);
            t.overallObj = B.Go("Overall", t.panel);
            t.continueText.SetActive(false);
            t.overallObj.SetActive(false);
            return t.panel;
        }

        // Moves the exit `cells` cells to the front of the start, its goal turned by yaw from the right face.
        static Transform ExitAt(int cells, float yaw)
        {
            Transform cube = GameObject.Find("Cube").transform, exit = cube.Find("Exit");
            exit.localPosition = cube.Find("Alice").localPosition + Vector3.back * (cube.Find("StartPlatform").localScale.x * cells);
            exit.localRotation = Quaternion.Euler(0f, yaw, 0f);
            return cube;
        }

        // Level02's asked turns (back, front, right z) land her on a platform at the start cell's back face, the start
        // platform, then the exit at the start cell's right face.
        static void Tutorial2()
        {
            TutorialPanel(B.Canvas("TutCanvas").AddComponent<TutorialCtrl1_2>());
            Transform cube = ExitAt(0, 0f), start = cube.Find("StartPlatform");
            Transform back = GameObject.Instantiate(start.gameObject, cube).transform;
            back.name = "BackPlatform";
            back.localPosition = cube.Find("Alice").localPosition + Vector3.forward * (start.localScale.x * 0.5f);
            back.localRotation = Quaternion.Euler(0f, -90f, 0f);
        }

        // Level04's guide panel: closed by the first tap once control is back.
        static void Guide()
        {
            GameObject c = B.Canvas("GuideCanvas");
            TutPanelCtrl1_4 t = c.AddComponent<TutPanelCtrl1_4>();
            B.Image("TutPanel", c);
            B.Image("TutImage", c);
            B.Text("TutText", c);
            t.continueObj = B.Text("ContinueText", c).gameObject;
        }

        // Level05's undo lesson: the speech bubble over the board until undo is pressed.
        static void Undo()
        {
            GameObject c = B.Canvas("TutCanvas");
            c.AddComponent<RollbackTutManager>();
            GameObject panel = B.Image("TutPanel", c).gameObject;
            B.Image("malpoongseon", panel);
            B.Text("rollbackText", panel);
        }

        // Level07's observation lesson; the controller it leaves behind marks it done for restarts.
        static void Observation()
        {
            GameObject c = B.Canvas("TutCanvas");
            TutorialCtrl2 t = c.AddComponent<TutorialCtrl2>();
            t.tutController = tutController;
            t.panel = B.Image("TutPanel", c).gameObject;
            t.malpoong = B.Image("malpoong", t.panel).gameObject;
            t.Tuttext = B.Text("TutText", t.malpoong).gameObject;
            t.finger = Animated("Finger", t.panel);
            t.circle = Animated("Circle", t.panel);
            t.character = Animated("TutCharacter", t.panel);
            t.circle.GetComponent<Animator>().enabled = false;
        }

        static void SpecialIntro()
        {
            GameObject c = B.Canvas("IntroCanvas");
            c.AddComponent<CanvasGroup>();
            IntroSpecialChapter intro = c.AddComponent<IntroSpecialChapter>();
            intro.textObj = B.Text("IntroText", c).gameObject;
            intro.continueObj = B.Text("ContinueText", c).gameObject;
        }

        // Scenery: helpers that face the camera, turn or
        // scroll, a sky, Level13's stalactite between the camera and the character, chapter 3's thunder lights.
        static void Ambience(string name)
        {
            int level = int.Parse(name.Substring(5));
            GameObject scenery = B.Go("Scenery");
            B.Go("Moon", scenery).AddComponent<BillBoard>();
            B.Go("Sign", scenery).AddComponent<LookAtCameraBehaviour>();
            B.Go("Lamp", scenery).AddComponent<LookAtBehaviour>().Target = GameObject.FindGameObjectWithTag("BALL").transform;
            B.Go("Wheel", scenery).AddComponent<RotateBehaviour>().RotationAmount = new Vector3(0, 0, 30);
            GameObject fog = B.Go("Fog", scenery);
            fog.AddComponent<MeshRenderer>();
            fog.AddComponent<ScrollBehaviour>();
            if (name == "Level13")
            {
                GameObject rock = B.Go("Stalactite", scenery);
                rock.transform.position = Vector3.Lerp(Camera.main.transform.position, GameObject.FindGameObjectWithTag("BALL").transform.position, 0.5f);
                B.Box(rock, Vector3.one * 0.3f);
            }
            GameObject sky = B.Canvas("Sky");
            sky.AddComponent<CanvasGroup>();
            sky.AddComponent<BackgroundAlpha>();
            if (level >= 21 && level <= 30)
            {
                GameObject far = B.Go("ThunderFar", scenery), near = B.Go("ThunderNear", scenery);
                far.AddComponent<Light>();
                far.AddComponent<Thunder2>().clip = B.Clip("thunder_far");
                near.AddComponent<Light>();
                near.AddComponent<Thunder3>().clip = B.Clip("thunder_near");
            }
        }
    }
}
