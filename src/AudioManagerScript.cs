using UnityEngine;

public class AudioManagerScript : MonoBehaviour {
    public static AudioManagerScript instance;
    public AudioSource music;

    // Use this for initialization
    void Start() {
        instance = this;
        // Resumes the track where the previous scene saved it; StartGame saves 0, so the first
        // stage starts from the beginning.
        music.time = PlayerPrefs.GetFloat("time");
        music.Play();
    }

    // Update is called once per frame
    void Update() {

    }

    public void saveCurrentTimeSong() {
        // Call before any scene load so the next scene's Start can resume from this point.
        PlayerPrefs.SetFloat("time", music.time);
    }

    void continueSong() {
        float currentTime= PlayerPrefs.GetFloat("time");
        music.PlayDelayed(currentTime);
    }
}
