/*
 * Lane offsets for the player, three units apart around the middle.
 */
#region

using UnityEngine;

#endregion

public enum RoadPosition {
	Right = 3,
	Left = -3,
	Middle = 0

}
