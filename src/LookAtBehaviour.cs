using UnityEngine;



[RequireComponent(typeof(Transform))]
public class LookAtBehaviour : MonoBehaviour
{
    public Transform Target;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Without a target, the rotation is left as it is.
        if (Target!=null)
        {
            transform.LookAt(Target);
        }
    }
}
