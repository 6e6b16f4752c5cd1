/*
 * Public methods switch one static water flag shared across the game.
 */
using UnityEngine;

public class Water : MonoBehaviour {

	public static bool water;

	public void WaterOn()
	{
		water = true;
	}
	public void WaterOff()
	{
		water = false;
	}
}
