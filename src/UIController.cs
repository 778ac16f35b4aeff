using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour
{
    public static UIController instance;

    public Image monFader;
    public Text monTexteGagne;
    public Text monTextePerdu;

    // Start is called before the first frame update
    void Start()
    {
        // Only the first UIController becomes the shared instance; traps and goals reach the fader
        // and texts through it.
        if (UIController.instance == null) UIController.instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
