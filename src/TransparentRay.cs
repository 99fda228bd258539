/*
 * Each frame, casts two rays from the main camera toward points 7 pixels left and right of the
 * ball on screen. If either ray is blocked before reaching the ball, the shared outline material's
 * alpha is eased toward 0.5; otherwise it is eased toward 0. In scenes 0–2 the component on the
 * main camera is turned off in `Awake`.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;

public class TransparentRay : MonoBehaviour
{

    private Transform tr;
    private GameObject ball;
    private Vector3 ballPos;
    private Vector3 toBall;
    private bool hitDetector;

    Material outlineMaterial;
    Color color;

    private bool fade = true;
    private float fadeSpeed = 3;
    int layerMaskForBall;

    void Awake()
    {
        // Build indexes 0, 1 and 2 switch off the main camera's `TransparentRay`, so `Update`
        // never runs there.
        if(SceneManager.GetActiveScene().buildIndex == 0 || SceneManager.GetActiveScene().buildIndex == 1 ||
            SceneManager.GetActiveScene().buildIndex == 2)
        {
            Camera.main.GetComponent<TransparentRay>().enabled = false;
        }
    }
    void Start()
    {        
        outlineMaterial = AxisMgr.instance.aliceOutline;

        tr = GetComponent<Transform>();
        ball = GameObject.FindGameObjectWithTag("BALL");

        // The mask keeps every layer except Ball, Cube and Outline, so the ball, cubes and outline
        // meshes never count as obstacles.
        layerMaskForBall = ~((1 << LayerMask.NameToLayer("Ball")) | (1 << LayerMask.NameToLayer("Cube")) | (1 << LayerMask.NameToLayer("Outline")));
    }

    void GetObstacles()
    {
        ballPos = ball.transform.position;
        toBall = ballPos - tr.position;

        // Offsetting the ball's screen point by ±7 pixels samples both sides of it rather than its
        // centre.
        Ray ray1 = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(ballPos) + new Vector3(7f, 0, 0));
        Ray ray2 = Camera.main.ScreenPointToRay(Camera.main.WorldToScreenPoint(ballPos) + new Vector3(-7f, 0, 0));
        Debug.DrawRay(ray1.origin, ray1.direction * (toBall.magnitude - 0.3f), Color.black);
        Debug.DrawRay(ray2.origin, ray2.direction * (toBall.magnitude - 0.3f), Color.black);

        RaycastHit hit1, hit2;
        
        // Each ray stops 0.3 units short of the camera-to-ball distance, so only things in front
        // of the ball register. Because of `||`, the second ray is cast only when the first one
        // misses.
        if (Physics.Raycast(ray1.origin, ray1.direction, out hit1, (toBall.magnitude - 0.3f), layerMaskForBall) || Physics.Raycast(ray2.origin, ray2.direction, out hit2, (toBall.magnitude - 0.3f), layerMaskForBall))
        {
            hitDetector = true;
        }
        else
        {
            hitDetector = false;
        }

        if (hitDetector == true)
        {
            // Lerping by deltaTime·4 each frame moves the alpha a fraction of the way, so the
            // outline fades in gradually. With the alpha at 0 and deltaTime 0.016, one frame moves
            // it about 6% toward 0.5.
            color = Color.Lerp(outlineMaterial.GetColor("_OutlineColor"), new Color(outlineMaterial.GetColor("_OutlineColor").r,
                outlineMaterial.GetColor("_OutlineColor").g, outlineMaterial.GetColor("_OutlineColor").b, 0.5f), Time.deltaTime * 4.0f);
            outlineMaterial.SetColor("_OutlineColor", color);
        }
        else
        {
            // With nothing in the way the alpha eases back toward 0 at the same rate, hiding the
            // outline.
            color = Color.Lerp(outlineMaterial.GetColor("_OutlineColor"), new Color(outlineMaterial.GetColor("_OutlineColor").r,
                outlineMaterial.GetColor("_OutlineColor").g, outlineMaterial.GetColor("_OutlineColor").b, 0.0f), Time.deltaTime * 4.0f);
            outlineMaterial.SetColor("_OutlineColor", color);
        }
    }

    void Update()
    {
        GetObstacles();
    }
}
