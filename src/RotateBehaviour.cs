using UnityEngine;



[RequireComponent(typeof(Transform))]
public class RotateBehaviour : MonoBehaviour
{
    public Vector3 RotationAmount;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Scaled by frame time, so RotationAmount is degrees per second.
        transform.Rotate(RotationAmount * Time.deltaTime);
    }
}
