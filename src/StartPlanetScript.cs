using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The planet the player orbits at the start. It keeps small explosions running from the outset and
/// launches the player when it is destroyed.
/// </summary>
public class StartPlanetScript : PlanetScript {
    public Collider2D myCollider;
    public static StartPlanetScript instance;
    public GameObject player;

	// Use this for initialization
	void Start () {
        instance = this;
        // The list is created here before spawnExplosions adds to it.
        listExplosions = new List<GameObject>();
        StartCoroutine("spawnExplosions");
        
	}

    public override void PrepareToDestroyYourself() {
        // The player is launched and unparented before the base destroys this object. If it were
        // still a child, Destroy would remove it too.
        player.GetComponent<PlayerScript>().ExitOrbit();
        base.PrepareToDestroyYourself();
    }

    // Update is called once per frame
    void Update () {
		
	}
}
