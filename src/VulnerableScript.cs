using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves an object by hand under pushes from the wave emitters whose areas it is inside, braking it
/// when it is in none. It collects those emitters through trigger enter and exit.
/// </summary>
public class VulnerableScript : MonoBehaviour {
    public Vector3 startSpeed;
    public float brakeFactor;
    public Vector3 currentSpeed;

    public List<WaveEmitterScript> waveEmitters;
    // Use this for initialization
    void Start () {
        // This replaces any list set in the inspector with an empty one.
        waveEmitters = new List<WaveEmitterScript>();
    }

    public void GravityUpdate() {
        Vector3 newForce = Vector3.zero;
        foreach(WaveEmitterScript wave in waveEmitters) {
            Vector3 dir = (transform.position - wave.transform.position).normalized;
            // The ratio uses the collider's unscaled radius property. For example, radius 2 at
            // distance 1 gives 0.5, so the push is 0.25 * waveForce; it is strongest at the area's
            // edge.
            float distFactor = Vector3.Distance(transform.position, wave.transform.position) / wave.waveEmissionArea.GetComponent<CircleCollider2D>().radius;
            // dir points away from the emitter, so a positive waveForce pushes outward and a
            // negative one pulls inward.
            newForce += wave.waveForce * Mathf.Pow(distFactor,2) * new Vector3(dir.x,dir.y, 0);
        }

        // Force is added to speed once per physics step without scaling by time; only the position
        // update scales by fixedDeltaTime.
        currentSpeed += newForce;

        // Braking applies only outside every emission area, shrinking speed along its own
        // direction by brakeFactor squared per step, down to a stop.
        if(waveEmitters.Count==0) {
            Vector3 directionBraking = -brakeFactor * currentSpeed.normalized;
            // For example, with brakeFactor 0.5 a speed of 3 drops by 0.25 to 2.75; once the speed
            // is at or below 0.25 it snaps to zero.
            currentSpeed = currentSpeed.magnitude > brakeFactor * brakeFactor ? currentSpeed + brakeFactor * directionBraking : Vector3.zero;
        }

        transform.position += new Vector3(currentSpeed.x , currentSpeed.y, 0) * Time.fixedDeltaTime;
    }

    public void SetFirstImpulse( Vector3 firstImpulseDirection) {
        Vector3 newForce = Vector3.zero;
        foreach (WaveEmitterScript wave in waveEmitters) {
            Vector3 dir = (transform.position - wave.transform.position).normalized;
            float distFactor = Vector3.Distance(transform.position, wave.transform.position) / wave.waveEmissionArea.GetComponent<CircleCollider2D>().radius;
            newForce += wave.waveForce * Mathf.Pow(distFactor, 2) * new Vector3(dir.x, dir.y, 0);
        }
        // Speed is replaced rather than added to. The force sum repeats GravityUpdate's formula
        // and must be changed along with it.
        currentSpeed = firstImpulseDirection + newForce;
    }

    void OnTriggerEnter2D(Collider2D other) {
        // Only a child collider named WaveEmissionArea whose parent has a WaveEmitterScript
        // counts.
        if(other.transform.parent!=null && other.transform.parent.GetComponent<WaveEmitterScript>() && other.name.Equals("WaveEmissionArea")) {
            waveEmitters.Add(other.transform.parent.GetComponent<WaveEmitterScript>());   
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.transform.parent != null && other.transform.parent.GetComponent<WaveEmitterScript>() && other.name.Equals("WaveEmissionArea")) {
            // Remove drops one matching entry, balancing one Add from the matching enter.
            waveEmitters.Remove(other.transform.parent.GetComponent<WaveEmitterScript>());
        }
    }

    // Update is called once per frame
    void Update () {
		
	}
}
