/*
 * Moves the Rigidbody2D back and forth between point1 and point2, pausing one second at each, for
 * as long as the object stays active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrapQuiBougeManager : MonoBehaviour
{
    public Transform point1; 
    public Transform point2;
    public Rigidbody2D myRB;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(BougeMoi());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator BougeMoi()
    {
        while (gameObject.activeInHierarchy)
        {
            // The offset is taken once per leg, and each step adds a fiftieth of it; an offset of
            // 10 units gives 0.2-unit steps.
            Vector3 ouDonc = point1.position - transform.position;
            
            // Stops within 0.5 units rather than exactly on the point, because fixed-size steps
            // seldom land exactly on it.
            while ( Vector2.Distance(transform.position, point1.position) > .5f )
            {
                myRB.MovePosition((Vector2)transform.position + (Vector2)ouDonc/50f);
                yield return new WaitForSeconds(.005f);
            }
            yield return new WaitForSeconds(1f);
            ouDonc = point2.position - transform.position;

            while (Vector2.Distance(transform.position, point2.position) > .5f)
            {
                myRB.MovePosition((Vector2)transform.position + (Vector2)ouDonc / 50f);
                yield return new WaitForSeconds(.005f);
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
