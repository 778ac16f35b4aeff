/*
 * When a Player-tagged object enters this trigger, it sets gameManager.instance.isDead and shows
 * the fader and loss text. After 3 seconds it hides them and reloads the active scene by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TrapController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            // Once isDead is set, GoalManager ignores the player reaching the goal.
            gameManager.instance.isDead = true;
            UIController.instance.monFader.gameObject.SetActive(true);
            UIController.instance.monTextePerdu.gameObject.SetActive(true);
            StartCoroutine(RelanceLaScene());
        }
    }


    public IEnumerator RelanceLaScene()
    {
        yield return new WaitForSeconds(3f);
        UIController.instance.monFader.gameObject.SetActive(false);
        UIController.instance.monTextePerdu.gameObject.SetActive(false);
        // Reloading by the active scene's own name restarts the same level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
