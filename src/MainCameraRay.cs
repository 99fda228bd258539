/*
 * Turns a tap on the main cube into opening a chapter's level selection. Update runs the touch
 * check only while MainInputCtrl allows control and MainCubeCtrl reports no rotation. A touch must
 * begin over a collider and end over one tagged CH1 to CH4 while the cube's yaw sits within two
 * degrees of a quarter turn; MainInputCtrl's current chapter, not the tag, decides which level
 * panel fades out.
 */
using UnityEngine;

public class MainCameraRay: MonoBehaviour {

    public Camera camera;
    public GameObject mainCube;

    /// <summary>
    /// True when the current touch began over any collider; a release counts only if this is set,
    /// so drags starting off the cube select nothing.
    /// </summary>
    private bool beganFlag;


    // Use this for initialization
    void Start()
    {
        beganFlag = false;
    }

    void RayShoot()
    {
        // android
        if (Input.touches.Length > 0)
        {
            Vector2 point = Input.GetTouch(0).position;
            // The ray is rebuilt from the first touch's position every frame, so at release it
            // points where the finger lifted.
            Ray ray = camera.ScreenPointToRay(point);

            RaycastHit hit;
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    Debug.DrawRay(ray.origin, ray.direction * 1000, Color.red);
                    beganFlag = true;
                }
                else
                {
                    beganFlag = false;
                }
            }

            // A release is accepted only when the cube is not turning and LevelsState.selectable
            // is set; otherwise the tap is dropped.
            if (Input.GetTouch(0).phase == TouchPhase.Ended && !MainCubeCtrl.instance.isRotating && LevelsState.instance.selectable) {
                if (beganFlag && Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    Debug.DrawRay(ray.origin, ray.direction * 1000, Color.red);

                    // eulerAngles.y lies in 0 to 360, so these ranges accept a yaw near 0, 90, 180
                    // or 270, or above 358; 89.5 passes and 45 does not, so a cube caught mid-turn
                    // opens nothing.
                    if (mainCube.transform.eulerAngles.y < 2 && mainCube.transform.eulerAngles.y > -2 || (mainCube.transform.eulerAngles.y < 92 && mainCube.transform.eulerAngles.y > 88
                        || (mainCube.transform.eulerAngles.y < 182 && mainCube.transform.eulerAngles.y > 178 || (mainCube.transform.eulerAngles.y < 272 && mainCube.transform.eulerAngles.y > 268
                        || mainCube.transform.eulerAngles.y > 358))))
                    {
                        if (hit.transform.tag.Equals("CH1") || hit.transform.tag.Equals("CH2") || hit.transform.tag.Equals("CH3") || hit.transform.tag.Equals("CH4"))
                        {
                            // The chapter index, not the tagged face, selects the panel: any of
                            // the four tags opens the panel for MainInputCtrl.currentChapter,
                            // which wraps over 0 to 4.
                            int whatChapter = MainInputCtrl.instance.currentChapter;
                            DataMgr.instance.gameState = DataMgr.GameState.levelSelect;
                            // State and the back-block flag are set before the chosen panel starts
                            // fading out.
                            DataMgr.instance.blockBack = true;

                            switch (whatChapter)
                            {
                                case 0:
                                    Level110_Central.instance.FadeOut();
                                    break;
                                case 1:
                                    Level1120_Central.instance.FadeOut();
                                    break;
                                case 2:
                                    Level2130_Central.instance.FadeOut();
                                    break;
                                case 3:
                                    Level3140_Central.instance.FadeOut();
                                    break;
                                case 4:
                                    Level4150_Central.instance.FadeOut();
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    void RayShoot_mouse()
    {
        // pc
        if (Input.GetMouseButtonUp(0))
        {
            Vector2 point = Input.mousePosition;
            Vector2 v = new Vector2(point.x, point.y);
            Ray ray = camera.ScreenPointToRay(Input.mousePosition);

            Debug.DrawRay(ray.origin, ray.direction * 1000, Color.yellow);


            RaycastHit hit;

            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (Input.GetMouseButtonUp(0) && !MainCubeCtrl.instance.isRotating && LevelsState.instance.selectable)
                {
                    if (hit.transform.tag.Equals("CH1"))
                    {
                        Level110_Central.instance.FadeOut();
                    }
                    else if (hit.transform.tag.Equals("CH2"))
                    {
                        Level1120_Central.instance.FadeOut();
                    }
                    else if (hit.transform.tag.Equals("CH3"))
                    {
                        Level2130_Central.instance.FadeOut();
                    }
                    else if (hit.transform.tag.Equals("CH4"))
                    {
                        Level3140_Central.instance.FadeOut();
                    }
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (MainInputCtrl.instance.controllable && !MainCubeCtrl.instance.isRotating)
        {
            RayShoot();
        }
    }
}
