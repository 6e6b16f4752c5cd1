/*
 * While this object is active, pressing Escape (also raised by the Android back button) sends the
 * player back to the main menu.
 */
using UnityEngine;

public class StatisticInterface : MonoBehaviour {
        
    public InterfaceManager interfaceManager;

    private void Start()
    {
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            interfaceManager.BackMain();
        }

    }
}
