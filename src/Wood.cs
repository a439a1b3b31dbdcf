using UnityEngine;

/// <summary>
/// Holds no logic; sticks are recognised by their "Wood" tag.
/// </summary>
public class Wood : MonoBehaviour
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
