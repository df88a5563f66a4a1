using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneLabelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Shows the active scene's name as the stage label.
        GetComponent<Text>().text = SceneManager.GetActiveScene().name;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
