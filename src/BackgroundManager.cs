using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    public bool doitTourner = false;
    int i = 0;

    // Start is called before the first frame update
    void Start()
    {
       // The background only rotates when doitTourner is set before Start runs.
       if ( doitTourner ) StartCoroutine(Tourne());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator Tourne()
    {
        while (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(.07f);
            // About one degree per 0.07 s, clockwise, until the object is deactivated.
            i--;
            transform.rotation = Quaternion.Euler(0, 0, i);
        }
    }
}
