/*
 * Builds a playable level in code from prefab-like objects that BuildAssets makes once and keeps
 * in static fields. BuildAssets must run before Build, because Build reads arrowMats by index and
 * hands the models, line, outline cube and dots to AxisMgr and GameMgr. Build gets the grid size
 * from GameMgr's private LevelSize method and derives the cell count n and cell size s. It then
 * places every tile, hazard, goal, push block and warp by cell index inside a unit cube centred on
 * the cube's origin. Material and shader fields left empty are filled by reflection, named after
 * the fields.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // A blank placeholder level, the same layout for every level name, with the grid size GameMgr.LevelSize gives.
    public static class LevelScene
    {
        static GameObject line, garbage, cubeOutline, leveldots, goalP, warp3D, push3D, fixed3D, blank;
        static GameObject[] plats;
        static Material mX, mY, mZ, outlineMat, aliceOutline;
        static Material[] arrowMats;
        static readonly string[] arrows = { "XarrowR", "XarrowL", "YarrowR", "YarrowL", "ZarrowR", "ZarrowL" };
        static readonly System.Type[] arrowScripts = { typeof(RotateArrowXR), typeof(RotateArrowXL), typeof(RotateArrowYR), typeof(RotateArrowYL), typeof(RotateArrowZR), typeof(RotateArrowZL) };

        /// <summary>
        /// A material carrying only a name; nothing here gives it a shader or a colour.
        /// </summary>
        static Material M(string name) { return new Material { name = name }; }
        // A model prefab: a child with a renderer, or with that many parts that have renderers.
        static GameObject Model(string name, string child, int parts = 0)
        {
            GameObject go = B.Go(name);
            GameObject c = B.Go(child, go);
            // With parts 0 the child itself gets the renderer. Otherwise the child gets
            // Part0..Part(parts-1), each with its own renderer; for example fixed_3d gets three,
            // and warp_3d gets one under teleport_thick.
            if (parts == 0) c.AddComponent<MeshRenderer>();
            for (int i = 0; i < parts; i++) B.Go("Part" + i, c).AddComponent<MeshRenderer>();
            return go;
        }

        public static void BuildAssets()
        {
            mX = M("axis_x"); mY = M("axis_y"); mZ = M("axis_z");
            outlineMat = M("line_outline"); aliceOutline = M("alice_outline");
            arrowMats = new Material[6];
            GameObject axis = B.Go("Axis");
            // The three axis materials are shared by the Axis children and, later, by AxisMgr's
            // M_X, M_Y and M_Z, so the same instances appear in both places.
            foreach (Material m in new[] { mX, mY, mZ }) B.Go(m.name, axis).AddComponent<MeshRenderer>().sharedMaterial = m;
            Host.Assets["Axis/Axis"] = axis;
            for (int i = 0; i < 6; i++)
            {
                GameObject a = B.Go(arrows[i]);
                a.AddComponent(arrowScripts[i]);
                // arrowMats[i] lines up with arrows[i] and arrowScripts[i]: index 0 is XarrowR
                // with RotateArrowXR, through index 5, ZarrowL with RotateArrowZL. Build relies on
                // this order when it fills M_AXR..M_AZL.
                a.AddComponent<MeshRenderer>().sharedMaterial = arrowMats[i] = M("arrow_" + arrows[i]);
                Host.Assets["Axis/" + arrows[i]] = a;
            }
            garbage = B.Go("Garbage", (Transform)null, "GARBAGE");
            garbage.AddComponent<MeshRenderer>();
            line = B.Go("Line", (Transform)null, "LINE");
            line.AddComponent<LineRenderer>().sharedMaterials = new[] { M("line"), M("line_flow") };
            LineCtrl lc = line.AddComponent<LineCtrl>();
            lc.StartPos = B.Go("StartPos", line).transform;
            lc.EndPos = B.Go("EndPos", line).transform;
            lc.garbage = garbage;
            lc.outlineMat = outlineMat;
            // Every public Material field of LineCtrl that is still null gets a material named
            // after the field. outlineMat, set just above, is skipped because it is no longer
            // null.
            foreach (FieldInfo f in typeof(LineCtrl).GetFields())
                if (f.FieldType == typeof(Material) && f.GetValue(lc) == null) f.SetValue(lc, M(f.Name));

            cubeOutline = B.Go("CubeOutline");
            CubeOutlineCtrl oc = cubeOutline.AddComponent<CubeOutlineCtrl>();
            oc.COmaterial = M("cube_outline");
            oc.childs = new GameObject[6];
            Vector3[] normals = { Vector3.up, Vector3.down, Vector3.left, Vector3.right, Vector3.forward, Vector3.back };
            for (int i = 0; i < 6; i++)
            {
                GameObject face = B.Go("Face" + i, cubeOutline, null, LayerMask.NameToLayer("Outline"));
                face.transform.localPosition = normals[i] * 0.51f;
                // Each face is pushed 0.51 out along its normal and flattened along it. For
                // Vector3.up the offset is (0,0.51,0) and the box is (1.02,0.02,1.02), a shell
                // just outside a unit cube.
                B.Box(face, Vector3.one * 1.02f - new Vector3(Mathf.Abs(normals[i].x), Mathf.Abs(normals[i].y), Mathf.Abs(normals[i].z)));
                face.AddComponent<MeshRenderer>();
                oc.childs[i] = face;
            }

            // Three separate objects, so plat1_3D, plat2_3D and plat3_3D each get their own
            // instance.
            plats = new[] { Model("plat_3d", "Mesh"), Model("plat_3d", "Mesh"), Model("plat_3d", "Mesh") };
            push3D = Model("push_3d", "Mesh");
            fixed3D = Model("fixed_3d", "Mesh", 3);
            warp3D = Model("warp_3d", "teleport_thick", 1);
            goalP = B.Go("goal_P");
            for (int i = 0; i < 3; i++) B.Go("Point" + i, goalP);
            leveldots = B.Canvas("Leveldots");
            GameObject dots = B.Go("Dots", leveldots);
            for (int i = 0; i < 10; i++) B.Image("Dot" + i, dots).sprite = B.Sprite("dot");
            blank = B.Go("Effect");
        }

        public static void Build(string name)
        {
            Managers.Build();
            DataMgr data = DataMgr.instance != null ? DataMgr.instance : Object.FindObjectOfType<DataMgr>();

            AxisMgr ax = B.Go("AxisMgr").AddComponent<AxisMgr>();
            ax.homeBtnImg = B.Sprite("home");
            ax.M_X = mX; ax.M_Y = mY; ax.M_Z = mZ;
            ax.M_AXR = arrowMats[0]; ax.M_AXL = arrowMats[1]; ax.M_AYR = arrowMats[2]; ax.M_AYL = arrowMats[3]; ax.M_AZR = arrowMats[4]; ax.M_AZL = arrowMats[5];
            foreach (FieldInfo f in typeof(AxisMgr).GetFields())
            {
                // Shader fields are always replaced by Shader.Find of the field's name. Material
                // fields keep what was assigned above, and only the empty ones get a named
                // placeholder.
                if (f.FieldType == typeof(Shader)) f.SetValue(ax, Shader.Find(f.Name));
                else if (f.FieldType == typeof(Material) && f.GetValue(ax) == null) f.SetValue(ax, M(f.Name));
            }
            // Assigned after the reflection loop, so this overrides whatever the loop left in the
            // field.
            ax.aliceOutline = aliceOutline;
            ax.plat1_3D = plats[0]; ax.plat2_3D = plats[1]; ax.plat3_3D = plats[2];
            ax.push_3D = push3D; ax.fixed_3D = fixed3D; ax.warp_3D = warp3D; ax.goal_P = goalP;
            // All four chapter effects and the exit particle share the one empty Effect object.
            ax.ch1Efct = ax.ch2Efct = ax.ch3Efct = ax.ch4Efct = ax.exitParticle = blank;
            ax.Leveldots = leveldots;
            ax.dots = new GameObject[10];
            ax.bigDot = B.Sprite("big_dot");
            ax.CubeOutline = cubeOutline;

            GameObject gm = B.Go("GameManager");
            GameMgr game = gm.AddComponent<GameMgr>();
            game.linePrefab = line;
            gm.AddComponent<Fading>().fadeOutTexture = B.Texture("black");
            // LevelSize is private, so it is invoked by reflection before loadedLevel is read; the
            // grid then depends on what that call leaves in loadedLevel.
            typeof(GameMgr).GetMethod("LevelSize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(game, null);
            // n cells per edge of a unit cube, each s wide; for example, a loadedLevel of 1 gives
            // n=5 and s=0.2.
            int n = 4 + (int)game.loadedLevel;
            float s = 1f / n;

            LevelExtras.BgEffects();

            GameObject pivot = B.Go("CameraPivot");
            Camera cam = B.Camera();
            cam.transform.SetParent(pivot.transform, false);
            // The camera sits at (4,4,-4) under the pivot and looks along (-1,-1,1), straight back
            // at the pivot's origin, through a narrow 25 degree view.
            cam.transform.localPosition = new Vector3(4f, 4f, -4f);
            cam.transform.localRotation = Quaternion.LookRotation(new Vector3(-1f, -1f, 1f));
            cam.fieldOfView = 25f;
            cam.gameObject.AddComponent<ShakeObj>();
            cam.gameObject.AddComponent<TransparentRay>();
            pivot.AddComponent<TEST_ROTATION>().target = B.Go("CameraTarget");
            B.Go("Directional Light").AddComponent<Light>().type = LightType.Directional;
            B.Image("Background", B.Canvas("Playing"));

            GameObject cube = B.Go("Cube", (Transform)null, "CUBE", LayerMask.NameToLayer("Cube"));
            CubeCtrl cc = cube.AddComponent<CubeCtrl>();
            cc.target = B.Go("CubeTarget").transform;
            cube.AddComponent<CubeUp>();
            // Centre of cell (i,j,k) in the cube's local space, which spans -0.5..0.5 on each
            // axis. With n=4 and s=0.25, C(1,2,1) = (-0.125,0.125,-0.125).
            System.Func<int, int, int, Vector3> C = (i, j, k) => new Vector3(-0.5f + s * (i + 0.5f), -0.5f + s * (j + 0.5f), -0.5f + s * (k + 0.5f));
            // The second layer from the top; the top layer, n-1, holds warp 1_1.
            int top = n - 2;
            Vector3 start = C(1, top, 1);

            GameObject ball = B.Go("Alice", cube, "BALL");
            // Parented to the cube, so turning the cube carries the character with it.
            ball.transform.localPosition = start;
            ball.AddComponent<Animator>();
            ball.AddComponent<BallCtrl>().goalEffect = blank;
            GameObject outline = B.Go("Outline", ball);
            outline.AddComponent<Animator>();
            GameObject group = B.Go("ALICE_group", B.Go("Model", outline));
            foreach (string g in new[] { "group1", "group2" }) B.Go("Mesh", B.Go(g, group)).AddComponent<SkinnedMeshRenderer>();

            // From the start a front turn drops the character onto a platform (from there front falls into the warp,
            // back onto a lower platform), right z onto a hazard, left z onto the goal, back onto a push block.
            // Below the cube, a trigger reports the first free fall out of it.
            Tile("StartPlatform", "PLATFORM", cube.transform, start, Vector3.down, s);
            Tile("FrontPlatform", "PLATFORM", cube.transform, C(1, top, 0), Vector3.back, s);
            Tile("LowerPlatform", "PLATFORM", cube.transform, C(1, top - 1, 0), Vector3.down, s);
            Tile("WarpPlatform", "PLATFORM", cube.transform, C(n - 1, top, 0), Vector3.up, s);

            GameObject hazard = B.Go("Hazard", cube);
            // Shifted half a cell toward +x, so the hazard stands on the +x face of cell
            // (2,top,1).
            hazard.transform.localPosition = C(2, top, 1) + Vector3.right * (s * 0.5f);
            // One cell in size but only a tenth as thick along x.
            hazard.transform.localScale = new Vector3(0.1f, 1f, 1f) * s;
            GameObject over = B.Go("Gameover", hazard, "GAMEOVER");
            over.AddComponent<MeshCollider>();
            over.AddComponent<MeshRenderer>();

            GameObject exit = B.Go("Exit", cube);
            exit.transform.localPosition = C(0, top, 1);
            exit.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
            // Exit is turned 180 degrees about y, so the goal tile's +x offset of s/2 lands on -x
            // in cube space, the outer -x face of cell (0,top,1).
            GameObject goal = Tile("Goal", "GOAL", exit.transform, Vector3.zero, Vector3.right, s);
            goal.layer = LayerMask.NameToLayer("Goal");
            B.Go("Particle System", exit);

            GameObject mother = B.Go("MotherPush", cube, "MOTHER_PUSH");
            mother.transform.localPosition = C(1, top, 2);
            mother.AddComponent<PushParent>();
            mother.AddComponent<PushCheck>();
            GameObject push = Tile("Push", "PUSH", mother.transform, Vector3.zero, Vector3.forward, s);
            push.AddComponent<PushRay>();
            B.Go("Mesh", B.Go("Model", push)).AddComponent<MeshRenderer>();
            B.Go("Push10", push, "PUSH1");

            GameObject freefall = B.Go("FirstFreefalling");
            freefall.transform.position = new Vector3(0f, -2f, 0f);
            // A wide trigger two units below the world origin, under the cube, 4 by 0.5 by 4 in
            // size.
            B.Box(freefall, new Vector3(4f, 0.5f, 4f)).isTrigger = true;
            freefall.AddComponent<FirstFreefalling>();

            // Warp 1_1 sits in the top layer with its frame on the pad's upper face. Warp 1_2
            // shares its cell with WarpPlatform and has its frame on the lower face.
            Warp("1_1", cube, C(1, n - 1, 0), 0.5f, s);
            Warp("1_2", cube, C(n - 1, top, 0), -0.5f, s);

            string[] markers = { "FRONT", "BACK", "LEFT", "RIGHT", "UP", "DOWN" };
            System.Type[] targets = { typeof(TargetForLine_Front), typeof(TargetForLine_Back), typeof(TargetForLine_Left), typeof(TargetForLine_Right), typeof(TargetForLine_Up), typeof(TargetForLine_Down) };
            // Six unparented markers, each tagged with its direction and given the TargetForLine
            // script for that direction, matched by index.
            for (int i = 0; i < 6; i++) B.Go("Target" + markers[i], (Transform)null, markers[i]).AddComponent(targets[i]);

            GameObject canvas = B.Canvas("Canvas", B.Go("UI", (Transform)null, "UI"));
            canvas.AddComponent<CanvasScaler>();
            canvas.AddComponent<CanvasGroup>();
            B.Text("Text", B.Go("Panel", canvas));
            UIMgr ui = B.Go("UIMgr").AddComponent<UIMgr>();
            ui.image_music = B.Button("SoundBtn", canvas, ui, "OnClickMusic").GetComponent<Image>();
            ui.image_music.gameObject.AddComponent<SoundBtnCtrl>().sprites = new[] { B.Sprite("music_on"), B.Sprite("music_off") };
            ui.image_vib = B.Image("VibImage", canvas);
            ui.sprites_vib = new[] { B.Sprite("vib_on"), B.Sprite("vib_off") };
            B.Button("RollbackBtn", canvas, ui, "OnClickRollback").interactable = false;
            // Home and Restart call into the DataMgr found at the start of Build and the GameMgr
            // made above.
            B.Button("HomeBtn", canvas, data, "OpenPausePopup");
            B.Button("RestartBtn", canvas, game, "RestartLevel");
            B.Text("LevelText", B.Go("LevelMeter Panel", canvas));

            // Runs last, after the cube, UI and managers exist; the level name is used only here.
            LevelExtras.Build(name);
        }

        // A cell face: a box on the face of the cell at `at` toward `dir`, its x axis along dir, thinned by GameMgr.Start.
        static GameObject Tile(string name, string tag, Transform parent, Vector3 at, Vector3 dir, float s)
        {
            GameObject go = B.Go(name, parent, tag);
            // Moving half a cell along dir takes the tile from the cell centre to that face, and
            // the scale s makes the tile one cell wide.
            go.transform.localPosition = at + dir * (s * 0.5f);
            // Turns the local x axis onto dir. Right needs no turn, left is 180 about y, back is
            // 90 about y, forward is -90 about y, up is 90 about z and down is -90 about z.
            go.transform.localRotation = Quaternion.Euler(0f, dir.x < 0 ? 180f : -90f * dir.z, 90f * dir.y);
            go.transform.localScale = Vector3.one * s;
            go.AddComponent<BoxCollider>();
            go.AddComponent<MeshRenderer>();
            return go;
        }

        // A warp pad at a cell centre, with its frame on the cell's face at frameSide along y and the water the
        // scripts switch off.
        static void Warp(string id, GameObject cube, Vector3 at, float frameSide, float s)
        {
            GameObject pad = B.Go("WarpPos" + id, cube, "WARP_POS" + id);
            pad.transform.localPosition = at;
            // The pad is one cell in size, so a frame at local y of +0.5 or -0.5 lands on the
            // cell's top or bottom face.
            pad.transform.localScale = Vector3.one * s;
            B.Box(pad, Vector3.one);
            // Name and tag both carry the id; for example Warp1_1, tagged WARP1_1, sits under
            // WarpPos1_1, tagged WARP_POS1_1.
            GameObject frame = B.Go("Warp" + id, pad, "WARP" + id);
            frame.transform.localPosition = new Vector3(0f, frameSide, 0f);
            frame.transform.localScale = new Vector3(1f, 0.1f, 1f);
            B.Box(frame, Vector3.one);
            frame.AddComponent<MeshRenderer>();
            B.Go("L_water_essencel(Main Camera_click play)", pad);
        }
    }
}
