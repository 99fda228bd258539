using UnityEngine;




public class BillBoard : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Copies the main camera's rotation, so the object stays parallel to the view.
        transform.rotation = Camera.main.transform.rotation;
    }
}
