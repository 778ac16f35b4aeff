/*
 * Keeps this game object from being destroyed when a new scene loads.
 */
using UnityEngine;

public class NeDetruisPasCaManager : MonoBehaviour
{
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
