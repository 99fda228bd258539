using UnityEngine;



[RequireComponent(typeof(Transform))]
public class LookAtCameraBehaviour : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Skips the frame when there is no main camera.
        if (Camera.main == null)
            return;
        
        // Looks at a point level with this object, so it turns only about the vertical axis.
        transform.LookAt(new Vector3(Camera.main.transform.position.x, transform.position.y, Camera.main.transform.position.z));
    }
}
