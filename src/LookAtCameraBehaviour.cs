using UnityEngine;



[RequireComponent(typeof(Transform))]
public class LookAtCameraBehaviour : MonoBehaviour
{
    public LookAtCameraBehaviour()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Skips the frame when no camera is current.
        if (Camera.current == null)
            return;
        
        // Looks at a point level with this object, so it turns only about the vertical axis.
        transform.LookAt(new Vector3(Camera.current.transform.position.x, transform.position.y, Camera.current.transform.position.z));
    }
}
