/*
 * Moves on from splash scenes. A chapter image scene waits 2 s and the logo scene waits none; each
 * then fades via the Fading component on GameManager and loads the next build index. Any other
 * scene waits 1.5 s, darkens logoImg to black, shows loadingScreen and loads "Main"
 * asynchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashWait : MonoBehaviour
{
    public GameObject loadingScreen;
    public GameObject bar;
    public GameObject logoImg;
    
    void Start()
    {
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        if (SceneManager.GetActiveScene().name.Equals("Chapter1_Image") ||
            SceneManager.GetActiveScene().name.Equals("Chapter2_Image") ||
            SceneManager.GetActiveScene().name.Equals("Chapter3_Image") ||
            SceneManager.GetActiveScene().name.Equals("Chapter4_Image"))
        {
            yield return new WaitForSeconds(2f);
            StartCoroutine(Go());
        }
        else if (SceneManager.GetActiveScene().name.Equals("Logo_quavoTec"))
        {
            yield return new WaitForSeconds(0f);
            StartCoroutine(Go());
        }
        else
        {
            yield return new WaitForSeconds(1.5f);
            StartCoroutine(GoWithLoading());
        }
    }

    IEnumerator Go()
    {
        // The float from BeginFade is the wait, so the next scene loads only after the fade has
        // run.
        float fadeTime = GameObject.Find("GameManager").GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    IEnumerator GoWithLoading()
    {
        Image img = logoImg.GetComponent<Image>();
        
        // Red drops by 2 per second, so from 1 it reaches 0 in about 0.5 s. All three channels
        // share that value, so the logo darkens evenly.
        while (img.color.r > 0)
        {
            var c = img.color.r;
            c -= Time.deltaTime * 2f;
            
            img.color = new Color(c, c, c, 1);
            yield return null;
        }
        
        yield return new WaitForSeconds(.2f);
        loadingScreen.SetActive(true);

        // Main loads in the background behind loadingScreen and activates once loading completes.
        AsyncOperation async = SceneManager.LoadSceneAsync("Main");
    }
}
