/*
 * Fades monTexte1 in and holds it three seconds, then cross-fades it out while monTexte2 fades in,
 * holds again and loads maSceneSuivante.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplitController : MonoBehaviour
{
    public Text monTexte1;
    public Text monTexte2;
    public string maSceneSuivante;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DaScene());
    }


    public IEnumerator DaScene()
    {
        // Float steps of 0.1 may not land exactly on 1, so the line after the loop sets full alpha
        // explicitly.
        for (float i = 0; i < 1; i+=.1f)
        {
            monTexte1.color = new Color(1, 1, 1, i);
            yield return new WaitForSeconds(.1f);
        }
        monTexte1.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(3f);

        for (float i = 0; i < 1; i+=.1f)
        {
            monTexte1.color = new Color(1, 1, 1, 1-i);
            // The two alphas sum to 1 at each step, so one text fades as the other appears.
            monTexte2.color = new Color(1, 1, 1, i);
            yield return new WaitForSeconds(.1f);
        }
        monTexte1.color = new Color(1, 1, 1, 0);
        monTexte2.color = new Color(1, 1, 1, 1);
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(maSceneSuivante);

    }
}
