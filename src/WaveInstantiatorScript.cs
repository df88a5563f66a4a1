using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps wave names to prefabs by matching array positions and instantiates the prefab for a
/// requested name.
/// </summary>
public class WaveInstantiatorScript : MonoBehaviour {
    public static WaveInstantiatorScript instance;
    public string[] waveNames;
    public  GameObject[] waveObjects;
    public Dictionary<string, GameObject> waveDictionary;

    // Use this for initialization
    void Start () {
        instance = this;
        waveDictionary = new Dictionary<string, GameObject>();
        for(int i = 0;i<waveNames.Length;i++) {
            // waveObjects needs at least as many entries as waveNames. Dictionary.Add throws on a
            // repeated name.
            waveDictionary.Add(waveNames[i], waveObjects[i]);
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public GameObject createWave(string name, Vector3 position) {
        // An unknown name throws KeyNotFoundException from the indexer.
        return Instantiate(waveDictionary[name],position,Quaternion.identity);
    }
}
