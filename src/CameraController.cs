/*
 * Keeps this object's x and y on monPlayer every frame. According to doitSpin, doitRotate and
 * doitZoom, read once in Start, it runs endless coroutines that turn maCamera about z or change
 * its orthographic size. Spin and steady rotation skip their steps while
 * gameManager.instance.aAtteintLeGoal is true, and ChangeDeSens flips the direction RotateLaCamera
 * steps in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public static CameraController instance = null;

    public bool doitSpin = false;
    public bool doitRotate = false;
    public bool doitZoom = false;
    public float secondsBetweenSpin = 0;

    public GameObject maCamera;
    public GameObject monPlayer;

    int actualRotation = 0;
    bool rotateSensUn;
    int i = 0;
    int j = 0;

    // Start is called before the first frame update
    void Start()
    {
        // The first instance to start fills the static slot; later ones stay active but can't be
        // reached through it.
        if (CameraController.instance == null) CameraController.instance = this;
        if (doitSpin) StartCoroutine(SpinLaCamera());
        if (doitRotate)
        {
            StartCoroutine(RotateLaCamera());
            StartCoroutine(ChangeDeSens());
        }
        if (doitZoom) StartCoroutine(Zoome());
    }

    // Update is called once per frame
    void Update()
    {
        // Only x and y follow the player; z stays this object's own.
        transform.position = new Vector3(monPlayer.transform.position.x, monPlayer.transform.position.y, transform.position.z);
    }

    public IEnumerator SpinLaCamera()
    {
        while (gameObject.activeInHierarchy)
        {
            // Waits at least 3 seconds, so a secondsBetweenSpin of 0 still gives 3.
            yield return new WaitForSeconds(Mathf.Max(3, secondsBetweenSpin));

            if (!gameManager.instance.aAtteintLeGoal)
            {
                // The spin's length is rolled once, in [180, 540).
                int tour = Random.Range(180, 540);
                // Continues from the last angle, one degree per 0.01 s; with actualRotation 0 and
                // tour 200 it sweeps 0 to 199 and leaves i at 200.
                for (i = actualRotation; i < actualRotation + tour; i++)
                {
                    maCamera.transform.rotation = Quaternion.Euler(0, 0, i);
                    yield return new WaitForSeconds(.01f);
                }
                // Since i is a field, it holds the end angle here, and the next spin starts from
                // it.
                actualRotation = i;
            }
        }
    }

    public IEnumerator RotateLaCamera()
    {
        while (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(.04f);
            if (!gameManager.instance.aAtteintLeGoal)
            {
                // rotateSensUn starts false, so the first steps go down one degree every 0.04 s.
                if (rotateSensUn)
                {
                    j++;
                    maCamera.transform.rotation = Quaternion.Euler(0, 0, j);
                }
                 else
                {
                    j--;
                    maCamera.transform.rotation = Quaternion.Euler(0, 0, j);
                }
            }
        }
    }

    public IEnumerator ChangeDeSens()
    {
        while (gameObject.activeInHierarchy)
        {
            // Each direction lasts a random 5 to 10 seconds.
            yield return new WaitForSeconds(Random.Range(5f, 10f));
            if (rotateSensUn)
            {
                rotateSensUn = false;
            }
            else
            {
                rotateSensUn = true;
            }
        }
    }

    public IEnumerator Zoome()
    {
        while (gameObject.activeInHierarchy)
        {
            yield return new WaitForSeconds(Random.Range(2f, 6f));
            // Read fresh each time, so a zoom starts from where the last one ended.
            float initialSize = maCamera.GetComponent<Camera>().orthographicSize;
            float finalSize = Random.Range(1.5f, 7f);

            for (int i = 1; i <= 10; i++)
            {
                // Steps run 1..10, so the zoom ends on finalSize.
                maCamera.GetComponent<Camera>().orthographicSize = initialSize + ((finalSize - initialSize) * (i/10f));
                yield return new WaitForSeconds(.05f);
            }
        }
    }
}
