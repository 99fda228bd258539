/*
 * Lets MainInputCtrl re-skin one face of the main cube by replacing its renderer's material.
 */
using UnityEngine;

public class MainCubeChange : MonoBehaviour {

    // Singleton
    [HideInInspector]
    static public MainCubeChange instance = null;

    void Awake()
    {
        instance = this;
    }

    public void changeQuad(Material newMat)
    {
        this.GetComponent<Renderer>().material = newMat;
    }
}
