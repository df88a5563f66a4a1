using UnityEngine;

/// <summary>
/// Spawns absorbing or expelling planet prefabs at a given point while the stage manager still has
/// uses left, spending one use per planet.
/// </summary>
public class PlanetInstantiatorScript : MonoBehaviour {
    public static PlanetInstantiatorScript instance;
    public GameObject planetIn;
    public GameObject planetOut;

    /// <summary>
    /// This is the manager reference set on the component, not the StageManagerScript.instance
    /// singleton.
    /// </summary>
    public StageManagerScript manager;

	// Use this for initialization
	void Start () {
        instance = this;
	}

    // Update is called once per frame
    void Update () {
		
	}

    public void CreatePlanetIn(Vector3 position) {
        // At 0 uses left the click does nothing; each spawn decrements the count and then
        // refreshes the on-screen labels.
        if(manager.absorbPlanetCount > 0) {
            Instantiate(planetIn, position, Quaternion.identity);
            manager.absorbPlanetCount--;
            manager.UpdateLabels();
        }

    }
    public void CreatePlanetOut(Vector3 position) {
        if (manager.expelPlanetCount > 0) {
            Instantiate(planetOut, position, Quaternion.identity);
            manager.expelPlanetCount--;
            manager.UpdateLabels();
        }
    }
}
