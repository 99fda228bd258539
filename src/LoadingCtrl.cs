/*
 * Keeps one loading screen alive across scenes. When UIMgr, BallCtrl, GameMgr or PopupMenuCtrl
 * raises OnLoadingScreen with a build index, it fades the fadeBlack image to opaque, shows the
 * loading art, loads that scene asynchronously and hides everything when loading ends.
 * loadingState is true from the request until that point.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingCtrl : MonoBehaviour
{
    // Singleton
    [HideInInspector]
    public static LoadingCtrl instance = null;

    // state
    [HideInInspector]
    public bool loadingState;

    public GameObject fadeBlack;
    public GameObject bgImg;
    public GameObject sliderObj;

    public GameObject aliceImg;
    public GameObject textObj;

    private GameObject panel;
    private int levelIndex;

    void Awake()
    {
        // A later copy, such as one in a newly loaded scene, destroys itself so the first instance
        // stays the only loader.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        Image imgTmp = fadeBlack.GetComponent<Image>();
        imgTmp.color = (new Color(1, 1, 1, 0));
        loadingState = false;

        panel = this.transform.FindChild("LoadingPanel").gameObject;
    }

    // Called from UIMgr through Delegates.
    void AssignIndexAndLoad(int index, int flag)
    {
        loadingState = true;
        levelIndex = index;

        // Art stays hidden during the fade and appears only once the overlay is opaque.
        bgImg.SetActive(false);
        aliceImg.SetActive(false);
        textObj.SetActive(false);

        StartCoroutine(LoadLevel(levelIndex, flag));
    }

    IEnumerator LoadLevel(int nextLevel, int whatImg)
    {
        panel.SetActive(true);

        Image tmpImg = fadeBlack.GetComponent<Image>();
        // Alpha is reset to 0 so every load starts its fade from transparent.
        tmpImg.color = (new Color(1, 1, 1, 0));

        float currentAlpha = tmpImg.color.a;

        while (currentAlpha < 1)
        {
            currentAlpha = tmpImg.color.a;
            // Alpha climbs 1.5 per second, so the overlay is opaque after about 0.67 s; the
            // current value is read back from the image each frame.
            currentAlpha += Time.deltaTime * 1.5f;
            tmpImg.color = (new Color(1, 1, 1, currentAlpha));
            yield return null;
        }

        bgImg.SetActive(true);
        aliceImg.SetActive(true);
        textObj.SetActive(true);

        AsyncOperation async = SceneManager.LoadSceneAsync(nextLevel);

        // Polled once per frame; control continues only after the new scene has finished loading.
        while (!async.isDone)
        {
            yield return null;
        }

        loadingState = false;
        tmpImg.color = (new Color(1, 1, 1, 0));
        bgImg.SetActive(false);
        aliceImg.SetActive(false);
        textObj.SetActive(false);
        panel.SetActive(false);
    }

    // Event
    void OnEnable()
    {
        UIMgr.OnLoadingScreen += new UIMgr.LoadingScreenHandler(AssignIndexAndLoad);
        BallCtrl.OnLoadingScreen += new BallCtrl.LoadingScreenHandler(AssignIndexAndLoad);
        GameMgr.OnLoadingScreen += new GameMgr.LoadingScreenHandler(AssignIndexAndLoad);
        PopupMenuCtrl.OnLoadingScreen += new PopupMenuCtrl.LoadingScreenHandler(AssignIndexAndLoad);
    }

    void OnDisable()
    {
        UIMgr.OnLoadingScreen -= new UIMgr.LoadingScreenHandler(AssignIndexAndLoad);
        BallCtrl.OnLoadingScreen -= new BallCtrl.LoadingScreenHandler(AssignIndexAndLoad);
        GameMgr.OnLoadingScreen -= new GameMgr.LoadingScreenHandler(AssignIndexAndLoad);
        PopupMenuCtrl.OnLoadingScreen -= new PopupMenuCtrl.LoadingScreenHandler(AssignIndexAndLoad);
    }
}
