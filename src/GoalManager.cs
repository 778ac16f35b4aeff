/*
 * When an object tagged Player enters this trigger while gameManager.instance.isDead is false, it
 * marks the goal reached and shows UIController's fader and win text. After 3 seconds it hides
 * them and loads maSceneSuivante by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoalManager : MonoBehaviour
{
    public string maSceneSuivante;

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
        if (collision.CompareTag("Player") && !gameManager.instance.isDead )
        {
            // Setting aAtteintLeGoal also pauses CameraController's spin and steady rotation.
            gameManager.instance.aAtteintLeGoal = true;
            UIController.instance.monFader.gameObject.SetActive(true);
            UIController.instance.monTexteGagne.gameObject.SetActive(true);
            StartCoroutine(LanceLaSceneSuivante());
        }
    }

    public IEnumerator LanceLaSceneSuivante()
    {
        yield return new WaitForSeconds(3f);
        UIController.instance.monFader.gameObject.SetActive(false);
        UIController.instance.monTexteGagne.gameObject.SetActive(false);
        SceneManager.LoadScene(maSceneSuivante);
    }
}
