using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Base planet behaviour: it spawns a stream of small explosions and tracks them, then tears them
/// down, leaves one big explosion and destroys itself. Subclasses hook in through the virtual
/// methods.
/// </summary>
public class PlanetScript : MonoBehaviour {
    public int numExplosions;
    public List<GameObject> listExplosions;

	// Use this for initialization
	void Start () {
		
	}

    IEnumerator spawnExplosions() {

        for(int i=0;i<numExplosions;i++) {
            // Small explosions get a 1.5 spread and a count of 999, so they keep jumping around
            // the planet until they are destroyed here.
            GameObject newExplosion = ExplosionInstantiatorScript.instance.InstantiateExplosion(0,transform.position, 1.5f, 999);
            listExplosions.Add(newExplosion);
            yield return new WaitForSeconds(Random.Range(0.2f, 0.4f));
        }
    }
    // Update is called once per frame
    void Update () {
		
	}

    public virtual void DestroyMe() {

    }

    public virtual void PrepareToDestroyYourself() {
        // listExplosions must already exist, as StartPlanetScript creates it.
        foreach(GameObject go in listExplosions) {
            Destroy(go);
        }
        listExplosions.Clear();
        // Radius 0 and count 0 place the big explosion exactly on the planet, and it goes away
        // after its first WarpMe.
        ExplosionInstantiatorScript.instance.InstantiateExplosion(1, transform.position, 0, 0);
        // OnDestroyMe runs before Destroy, so overrides still see a live object.
        OnDestroyMe();
        Destroy(gameObject);
    }

    public virtual void OnDestroyMe() {

    }

    public virtual void FinallyDestroy() {

    }

    IEnumerator DestructionRoutine() {
        StartCoroutine("spawnExplosions");
        // Spawn gaps are 0.2 to 0.4 s, so 0.4 s per explosion covers the longest case. For
        // example, 5 explosions wait 2.0 s, while spawning needs at most 1.6 s.
        yield return new WaitForSeconds(0.4f*numExplosions);
        PrepareToDestroyYourself();   
    }
}
