/*
 * Repositions an explosion object at random around a fixed centre and removes it once WarpMe has
 * run more times than numExplosions.
 */
using UnityEngine;

public class BigExplosionScript : MonoBehaviour {
    public Vector3 initialPosition;
    public float radius;
    public int numExplosions;

    int countExplosions;

    public AudioSource source;

    // Use this for initialization
    void Start() {
        countExplosions = 0;
    }


    public void DestroyMe() {
        // The check is strictly greater, so with numExplosions 0 the object survives until at
        // least one WarpMe has run.
        if(countExplosions > numExplosions) {
            Destroy(gameObject);
        }
    }

    public void WarpMe() {
        // The offset is drawn from a square of half-width radius on x and y; radius 0 keeps it on
        // initialPosition.
        transform.position = initialPosition + new Vector3(Random.Range(-radius, radius), Random.Range(-radius, radius), 0);
        countExplosions++;
    }

    public void PlayMyAudio() {
        source.Play();
    }
}
