using UnityEngine;

/// <summary>
/// Creates small or big explosion objects from two prefabs and hands each one its centre, spread
/// radius and count.
/// </summary>
public class ExplosionInstantiatorScript : MonoBehaviour {
    public static ExplosionInstantiatorScript instance;
    public GameObject smallExplosion;
    public GameObject bigExplosion;

    // Use this for initialization
    void Start() {
        instance = this;
    }

    public GameObject InstantiateExplosion(int codExplosion, Vector3 initialPosition, float radius, int numExplosions) {
        GameObject newExplosion;
        // Code 0 selects the small prefab and any other value the big one.
        if(codExplosion == 0) {
            newExplosion = Instantiate(smallExplosion, initialPosition, Quaternion.identity);
        } else {
            newExplosion = Instantiate(bigExplosion, initialPosition, Quaternion.identity);
        }
        // Both prefabs must carry BigExplosionScript, since the result is used without a null
        // check.
        BigExplosionScript explosionScript = newExplosion.GetComponent<BigExplosionScript>();
        explosionScript.initialPosition = initialPosition;
        explosionScript.radius = radius;
        explosionScript.numExplosions = numExplosions;
        // The object is returned so that callers such as PlanetScript can track it and destroy it
        // later.
        return newExplosion;
    }

}
