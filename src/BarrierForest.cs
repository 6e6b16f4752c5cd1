using UnityEngine;

public class BarrierForest : MonoBehaviour
{
    /// <summary>
    /// This class stores isHigh but does not read it itself.
    /// </summary>
    public bool isHigh;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
