using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// Holds the stage's planet budgets and labels and tracks the stage state. Through a coroutine it
/// moves on to the next scene or reloads this one, saving the music time before every load.
/// </summary>
public class StageManagerScript : MonoBehaviour {
    public int absorbPlanetNum;
    public int expelPlanetNum;
    /// <summary>
    /// These are the remaining uses, reset from the Num fields at each scene start and spent by
    /// PlanetInstantiatorScript.
    /// </summary>
    [HideInInspector]
    public int absorbPlanetCount;
    [HideInInspector]
    public int expelPlanetCount;
    public Text absorbPlanetCountLabel;
    public Text expelPlanetCountLabel;

    /// <summary>
    /// Update only acts on WAIT; DESTRUCTION and FAILED are set just by the two Start methods.
    /// </summary>
    public enum GameState { WAIT, LAUNCHED, DESTRUCTION, FAILED }
    public GameState currentState;

    //Singleton
    public static StageManagerScript instance;
    // Use this for initialization
    void Start () {
        absorbPlanetCount = absorbPlanetNum;
        expelPlanetCount = expelPlanetNum;
        UpdateLabels();
        // The singleton is assigned after UpdateLabels, so anything reading instance during this
        // Start sees it unset.
        instance = this;
    }

    public void UpdateLabels() {
        absorbPlanetCountLabel.text = absorbPlanetCount.ToString();
        expelPlanetCountLabel.text = expelPlanetCount.ToString();
    }

    public void StartReloadingThisStage() {
        currentState = GameState.FAILED;
        StartCoroutine(ReloadScene());
    }

    public void StartLoadingNextStage() {
        currentState = GameState.DESTRUCTION;

        StartCoroutine(LoadNextScene());
    }

    IEnumerator LoadNextScene() {
        // The 5 s delay lets the destruction effects play before the scene changes.
        yield return new WaitForSeconds(5);

        AudioManagerScript.instance.saveCurrentTimeSong();
        Debug.Log((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
        // The modulo wraps past the last scene. For example, with 4 scenes, index 3 loads (3+1)%4
        // = 0.
        SceneManager.LoadScene((SceneManager.GetActiveScene().buildIndex + 1) % SceneManager.sceneCountInBuildSettings);
    }

    IEnumerator ReloadScene() {
        // The failure delay is shorter, 2 s, before the same scene is reloaded.
        yield return new WaitForSeconds(2);
        AudioManagerScript.instance.saveCurrentTimeSong();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Unlike ReloadScene this reloads at once, with no delay and no state change.
    /// </summary>
    public void Reload() {
        AudioManagerScript.instance.saveCurrentTimeSong();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


    // Update is called once per frame
    void Update () {
		switch(currentState) {
            case GameState.WAIT: {
                    // The implicit bool on a Unity object is false once the player has been
                    // destroyed, which prevents reading a dead object.
                    if (PlayerScript.player && PlayerScript.player.isStable == false) {
                        currentState = GameState.LAUNCHED;
                    }

                }
                break;
        }
	}
}
