/*
 * Keeps two ground tiles leapfrogging upward as the camera climbs. The tile with number 2 stores
 * its starting height in the shared static distanceY. Each tile jumps up by 38.4 once the camera
 * has moved far enough past it. Restart puts both tiles back at their starting heights.
 */
using UnityEngine;

public class Earth : MonoBehaviour
{
    private GameObject mainCamera;
    private float positionY;

    public int number;

    /// <summary>
    /// Shared by every Earth instance; only the tile with number 2 writes it, in its Start.
    /// </summary>
    public static float distanceY;
    // Use this for initialization
    void Start()
    {
        mainCamera = GameObject.Find("Main Camera");
        GameObject.Find("Game Manager").GetComponent<EventManager>().Restart += Restart;
        positionY = transform.position.y;
        if (number ==2)
        {
            distanceY = transform.position.y;
            Debug.Log("Number2");
        }
    }

    private void FixedUpdate()
    {
        // With distanceY 19.2, a tile moves once the camera is more than 18.2 units above it. The
        // jump of 38.4 equals two tile spacings of 19.2, so it lands above the other tile.
        if (mainCamera.transform.position.y-transform.position.y>((distanceY)-1.0f))
        {
            transform.position = transform.position + new Vector3(0, 38.4f, 0);
        }
    }
    /// <summary>
    /// Subscribed to EventManager.Restart in Start. Tile 1 returns to height 0 and the other tile
    /// to 19.2.
    /// </summary>
    void Restart()
    {
        if (number==1)
        {
            transform.position = new Vector3(-9.04f, 0, 1f);
        }
        else
        {
            transform.position = new Vector3(-9.04f, 19.2f, 1f);
        }
    }
    private void OnTriggerEnter()
    {
    }
}
