using UnityEngine;

public class LightControl : MonoBehaviour
{
    private float nRand;
    // Update is called once per frame
    void Update()
    {
      
        // A new intensity between 4 and 5 every frame gives the flicker.
        nRand = Random.RandomRange(4f, 5f);
        transform.GetComponent<Light>().intensity = nRand;
    }
}
