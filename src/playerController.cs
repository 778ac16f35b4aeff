using UnityEngine;

public class playerController : MonoBehaviour
{
    public Rigidbody2D myRB;
    public float vitesseDeplacement;
    float delaiSecuriteDeplacement = 0.04f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

        // Force is applied at most every 0.04 s; input is ignored until the delay drops below
        // zero.
        delaiSecuriteDeplacement -= Time.deltaTime;

        if ( ( Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0 ) && delaiSecuriteDeplacement < 0 )
        {
            myRB.AddForce(new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical")) * vitesseDeplacement);
            delaiSecuriteDeplacement = 0.04f;
        } else if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0)
        {
            // A frame with no key held zeroes the velocity, so the ball stops as soon as keys are
            // released.
            myRB.velocity = Vector2.zero;
        }
    }

}
