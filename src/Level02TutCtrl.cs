/*
 * Keeps its object alive across scene loads, then destroys it after any load that leaves a scene
 * other than Level07 active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Level02TutCtrl : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        // Tests the active scene rather than the scene that was just loaded.
        if(SceneManager.GetActiveScene().name != "Level07")
        {
            Destroy(this.gameObject);
        }
    }

    void Update ()
	{
	    
	}
}
