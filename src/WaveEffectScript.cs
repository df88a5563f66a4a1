using UnityEngine;

/// <summary>
/// Plays a wave sprite that scales and fades linearly from its initial to its final values over
/// animDuration seconds, plays its sound, then destroys itself.
/// </summary>
public class WaveEffectScript : MonoBehaviour {
    public float initialScale;
    public float finalScale;

    public float deltaScale;

    public float initialAlpha;
    public float finalAlpha;

    public float deltaAlpha;
    //Seconds
    public float animDuration;

    public float initAnim;

    public AudioSource audio;

    public bool hasStarted;
	// Use this for initialization
	void Start () {
        Init();
    }

    public void Init() {
        // The rates are per second. For example, scale 1 to 3 over 2 s gives deltaScale 1, and
        // alpha 1 to 0 gives deltaAlpha -0.5.
        deltaScale = (finalScale - initialScale) / animDuration;
        deltaAlpha = (finalAlpha - initialAlpha) / animDuration;

        transform.localScale = new Vector3(initialScale, initialScale, 1);
        Color aux = GetComponent<SpriteRenderer>().color;
        GetComponent<SpriteRenderer>().color = new Color(aux.r, aux.g, aux.b, initialAlpha);
        hasStarted = true;
        audio.Play();
        // The start time is recorded so Update can measure elapsed time against animDuration.
        initAnim = Time.time;
    }
    // Update is called once per frame
    void Update () {
		// Nothing animates until Init has set the rates and the start values.
		if(hasStarted) {
            //Change scale
            transform.localScale += new Vector3(deltaScale, deltaScale, 0) * Time.deltaTime;

            //Change alpha
            Color aux = GetComponent<SpriteRenderer>().color;
            // The alpha changes from the current color each frame, so it drifts by rate *
            // deltaTime rather than being recomputed from the start.
            GetComponent<SpriteRenderer>().color = new Color(aux.r, aux.g, aux.b, aux.a + deltaAlpha * Time.deltaTime);
        

            //After anim
            if(Time.time-initAnim>animDuration) {
               // Removal happens on the first frame past animDuration, so the final scale and
               // alpha may be slightly overshot.
               Destroy(gameObject);
            }

        }
	}
}
