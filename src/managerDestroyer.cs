using UnityEngine;

public class managerDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Removes the persistent audio object; AudioManager.instance must already be set when this
        // runs.
        Destroy(AudioManager.instance.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
