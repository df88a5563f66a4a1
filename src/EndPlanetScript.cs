using UnityEngine;

/// <summary>
/// A planet that blows up with a delay and then starts loading the next stage.
/// </summary>
public class EndPlanetScript : PlanetScript {

	// Use this for initialization
	void Start () {
		
	}

    public override void DestroyMe() {
        StartCoroutine("DestructionRoutine");
    }

    /// <summary>
    /// This runs from the base PrepareToDestroyYourself, just before the planet object is
    /// destroyed.
    /// </summary>
    public override void OnDestroyMe() {
        StageManagerScript.instance.StartLoadingNextStage();
    }
}
