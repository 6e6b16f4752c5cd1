/*
 * Holds a Transform exposed as this block's spawn position.
 */
using UnityEngine;

public class BarrierBlock : MonoBehaviour
{
    public Transform spawnPosition;
}
