/*
 * Flies an activated chicken toward a target while it spins faster and faster, then destroys it
 * after a fixed time and drops the chickenDinner object where it vanished. ObjectHandler starts it
 * by setting chickenActive, and the timer only counts down while that flag is set.
 */
using UnityEngine;

public class ChickenController : MonoBehaviour {
    public AudioSource sfx;
    public AudioClip cluck;
    public bool chickenActive = false;
    public GameObject chickenDinner;
    public Transform chickenTarget;
    public bool chickenSound = false;
    public bool chickenDeath = false;
    float speed = 0;
    /// <summary>
    /// Seconds of active flight before the chicken destroys itself.
    /// </summary>
    float timer = 7.5f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (chickenActive)
        {
            // The flag limits the cluck to one play per activation instead of one every frame.
            if (!chickenSound)
            {
                sfx.PlayOneShot(cluck, 0.75F);
                chickenSound = true;
            }
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, chickenTarget.position, 2f * Time.deltaTime);
            timer -= Time.deltaTime;
            if (timer < 0) {
                if (!chickenDeath)
                {
                    chickenDeath = true;
                }
                Destroy(gameObject);
            }


            transform.Rotate(Vector3.up, speed * Time.deltaTime);
            transform.Rotate(Vector3.right, speed * 2 * Time.deltaTime);
            // Spin speed rises by 40 degrees per second every second, so after 2 seconds the yaw
            // rate is 80 and the pitch rate is 160.
            speed += 40f * Time.deltaTime;
        }
    }

    /// <summary>
    /// Runs on any destroy, including a scene reload or quit, when chickenDinner may already be gone.
    /// </summary>
    void OnDestroy()
    {
        if (chickenDinner == null) return;
        chickenDinner.transform.position = gameObject.transform.position;
        // chickenDinner must carry a Rigidbody; turning gravity on lets physics take over from the
        // chicken's last position.
        chickenDinner.GetComponent<Rigidbody>().useGravity = true;
    }
}
