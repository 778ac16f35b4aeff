using UnityEngine;

public class gameManager : MonoBehaviour
{
    public static gameManager instance = null;

    public bool isDead = false;
    public bool aAtteintLeGoal = false;

    // Start is called before the first frame update
    void Start()
    {
        // One lives in each level scene; the one of a level left behind is destroyed with it, so
        // the next level's becomes the shared instance, alive again.
        if (gameManager.instance == null) gameManager.instance = this;
    }
}
