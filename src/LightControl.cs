using UnityEngine;

public class LightControl : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
      
        // A new intensity between 4 and 5 every frame gives the flicker.
        transform.GetComponent<Light>().intensity = Random.RandomRange(4f, 5f);
    }
}
