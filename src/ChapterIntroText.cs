/*
 * Sets this object's Text to the chapter intro string that matches the active scene and the
 * language chosen in DataMgr, taken from a StructTexts instance. Any scene or language not listed
 * leaves the text as authored.
 */
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChapterIntroText : MonoBehaviour
{
    void Start()
    {                        
        Text Chapter = this.GetComponent<Text>();
        StructTexts ST = new StructTexts(true);
        // Runs only once, in Start, so changing the language later does not update a label already
        // shown. Only the korean and english options are handled; the scene name picks one of four
        // chapters.
        if (DataMgr.instance.language == DataMgr.SelectedLanguage.korean)
        {
            if (SceneManager.GetActiveScene().name.Equals("Chapter1_Image"))
            {
                Chapter.text = ST.CH1_KR;
            }
            else if (SceneManager.GetActiveScene().name.Equals("Chapter2_Image"))
            {
                Chapter.text = ST.CH2_KR;
            }
            else if (SceneManager.GetActiveScene().name.Equals("Chapter3_Image"))
            {
                Chapter.text = ST.CH3_KR;
            }
            else if (SceneManager.GetActiveScene().name.Equals("Chapter4_Image"))
            {
                Chapter.text = ST.CH4_KR;
            }
        }
        else if(DataMgr.instance.language == DataMgr.SelectedLanguage.english)
        {
            if (SceneManager.GetActiveScene().name.Equals("Chapter1_Image"))
            {
                Chapter.text = ST.CH1_ENG;
            }
            else if (SceneManager.GetActiveScene().name.Equals("Chapter2_Image"))
            {
                Chapter.text = ST.CH2_ENG;
            }
            else if (SceneManager.GetActiveScene().name.Equals("Chapter3_Image"))
            {
                Chapter.text = ST.CH3_ENG;
            }
            else if (SceneManager.GetActiveScene().name.Equals("Chapter4_Image"))
            {
                Chapter.text = ST.CH4_ENG;
            }
        }
        
    }
}
