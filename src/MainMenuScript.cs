using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void StartGame() {
        // A new game starts the music from the beginning, not where an earlier session saved it.
        PlayerPrefs.SetFloat("time", 0);
        LoadNextScene();
    }

    public void LoadNextScene() {
        Debug.Log((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
        // Wraps past the last scene back to build index 0.
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
    }

    public void PlayAudio() {
        this.GetComponent<AudioSource>().Play();
    }
}
