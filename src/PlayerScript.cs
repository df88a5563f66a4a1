using UnityEngine;

/// <summary>
/// Player ship: it circles its parent until launched, then drifts under wave forces applied in
/// FixedUpdate. Leaving the screen or hitting an obstacle reloads the stage, and reaching a target
/// loads the next one.
/// </summary>
public class PlayerScript : MonoBehaviour {
    public VulnerableScript vul;
    public bool isStable;
    public GameObject startPlanet;
    public float distance;
    public float timeMultiplier;
    public float orbitMultiplier;
    public GameObject spriteObject;
    public float rotationSpeed;

    /// <summary>
    /// This is set in Start and read by StageManagerScript to detect the launch.
    /// </summary>
    public static PlayerScript player;

    // Use this for initialization
    void Start () {
        player = this;
	}
    
	// Update is called once per frame
	void Update () {
		if(isStable) {
            // Circular orbit of radius distance around the parent, with angle timeSinceLevelLoad *
            // timeMultiplier. For example, at angle 0 the local position is (distance, 0).
            transform.localPosition = new Vector3(Mathf.Cos(Time.timeSinceLevelLoad * timeMultiplier) * distance, Mathf.Sin(Time.timeSinceLevelLoad * timeMultiplier) * distance);
        } else {
            // Off-screen means the viewport x or y is outside 0 to 1.
            if (Camera.main.WorldToViewportPoint(transform.position).x > 1 || Camera.main.WorldToViewportPoint(transform.position).x < 0 || Camera.main.WorldToViewportPoint(transform.position).y > 1 || Camera.main.WorldToViewportPoint(transform.position).y < 0) {
                StageManagerScript.instance.StartReloadingThisStage();
            }
        }
        spriteObject.transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime);
	}

    private void FixedUpdate() {
        if(!isStable) {
            // Physics steps drive the free flight only; while in orbit the position comes from
            // Update alone.
            vul.GravityUpdate();
        }
    }

    public void ExitOrbit() {
        isStable = false;
        Vector3 firstImpulse = new Vector3(Mathf.Cos(Time.timeSinceLevelLoad * timeMultiplier), Mathf.Sin(Time.timeSinceLevelLoad * timeMultiplier));
        // The radial unit vector is rotated 90 degrees counter-clockwise, giving the orbit's
        // tangent. For example, angle 0 gives (1,0), which turns into (0,1) * orbitMultiplier, so
        // the ship leaves along its current direction of travel.
        firstImpulse = Quaternion.AngleAxis(90, Vector3.forward) * firstImpulse * orbitMultiplier;
        vul.SetFirstImpulse(firstImpulse);
        // Detaching makes position world-based, so later movement no longer follows the old
        // parent.
        transform.parent = null;
    }


    void OnTriggerEnter2D(Collider2D other) {
        
        // Reaching a Target plays the end planet's destruction, if it has one, and schedules the
        // next stage, then removes the ship.
        if (other.tag.Equals("Target")) {
            EndPlanetScript endPlanetScript = other.GetComponent<EndPlanetScript>();
            if(endPlanetScript) {
                endPlanetScript.DestroyMe();
            }
            StageManagerScript.instance.StartLoadingNextStage();
            Destroy(gameObject);
        }

        if(other.tag.Equals("Obstacle")) {
            StageManagerScript.instance.StartReloadingThisStage();
            Destroy(gameObject);
        }
        
    }
}
