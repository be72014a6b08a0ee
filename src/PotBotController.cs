using UnityEngine;

public class PotBotController : MonoBehaviour
{
    public Animator anim;
    private Rigidbody rb;
    public float velocity;

    // Start is called before the first frame update
    void Start()
    {
        rb =  GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        velocity = rb.velocity.magnitude;
        // The Animator needs a float parameter named "velocity"; magnitude ignores direction, so
        // this is never negative.
        anim.SetFloat("velocity", velocity);
    }
}
