using UnityEngine;

/// <summary>
/// An empty component; both methods do nothing.
/// </summary>
public class StarObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
