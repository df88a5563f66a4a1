using UnityEngine;

/// <summary>
/// Turns mouse clicks into world points on the z = 0 plane and starts the stage, places absorbing
/// planets or places expelling planets.
/// </summary>
public class InputScript : MonoBehaviour {

    bool hasStarted;

    void Start() {
        hasStarted = false;
    }

    // Update is called once per frame
    void Update() {

        if (Input.GetMouseButtonDown(0)) { //absorb planet
            Vector3 mousePos = Input.mousePosition;

            Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos);

            // ScreenToWorldPoint keeps the camera's depth, so z is flattened to 0 to put the point
            // on the play plane.
            pos.Set(pos.x, pos.y, 0);

            // Only the first left click on the start planet launches the player; every other left
            // click, including one before launch that misses it, tries to place an absorbing
            // planet.
            if (!hasStarted && (StartPlanetScript.instance.myCollider.OverlapPoint(new Vector2(pos.x, pos.y)))) {
                hasStarted = true;
                StartPlanetScript.instance.PrepareToDestroyYourself();
            } else {
                PlanetInstantiatorScript.instance.CreatePlanetIn(pos);
            }
            
        } else if(Input.GetMouseButtonDown(1)) { //expel planet
            Vector3 mousePos = Input.mousePosition;

            Vector3 pos = Camera.main.ScreenToWorldPoint(mousePos);

            pos.Set(pos.x, pos.y, 0);

            PlanetInstantiatorScript.instance.CreatePlanetOut(pos);
        }
    }
}
