using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance = null;

    // Start is called before the first frame update
    void Start()
    {
        // Only the first instance becomes the shared one; a later copy is destroyed.
        if (AudioManager.instance == null) AudioManager.instance = this;
        else Destroy(this.gameObject);
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
