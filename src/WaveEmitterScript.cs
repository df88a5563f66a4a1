using UnityEngine;

/// <summary>
/// Emits a named wave at its position every delay seconds. Its force and emission area are read by
/// VulnerableScript for objects inside the area.
/// </summary>
public class WaveEmitterScript : MonoBehaviour {
    public float waveForce;

    public GameObject waveEmissionArea;

    public string waveName;

    public float delay;

    private float timer;
    public bool mute;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        timer += Time.deltaTime;
        // For example, with delay 1 and 0.3 s frames, the fourth frame reaches 1.2 and spawns a
        // wave. Resetting to 0 drops the 0.2 overshoot.
        if(timer>delay) {
            GameObject wave = WaveInstantiatorScript.instance.createWave(waveName, transform.position);
            if(mute) {
                // Muting silences only this wave's own sound; the wave still appears.
                wave.GetComponent<WaveEffectScript>().audio.volume = 0.0f;
            }
            timer = 0;
        }
	}
}
