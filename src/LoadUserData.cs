/*
 * Loads the user_info text asset from Resources at start, parses it with SimpleJSON and logs the
 * name, the status level and each entry of the skills array.
 */
using UnityEngine;
using SimpleJSON;

public class LoadUserData : MonoBehaviour {

    public TextAsset jsonData;
    public string strjsonData;

    // Use this for initialization
    void Start () {
        jsonData = Resources.Load<TextAsset>("user_info");
        strjsonData = jsonData.text;
       
        var n = JSON.Parse(strjsonData);
        string userName = n["name"].ToString();
        int level = n["status"]["level"].AsInt;

        Debug.Log(userName);
        Debug.Log(level.ToString());

        for (int i = 0; i < n["skills"].Count; i++)
        {
            Debug.Log(n["skills"][i].ToString());
        }
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
