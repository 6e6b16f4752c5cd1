/*
 * Hides its own object and adds 1 to the stored countCoffee value through SaveToMemory.
 */
using UnityEngine;

public class PlusCoffee : MonoBehaviour {

    public void SetActivFalse()
    {
        gameObject.SetActive(false);
		SaveToMemory.PlusValueToMemory ("countCoffee",1f);
    }
}
