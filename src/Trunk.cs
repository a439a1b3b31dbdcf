using UnityEngine;

public class Trunk : MonoBehaviour
{
    private int heat ;
    private float losingTimer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
      
       // Heat decays by 20 every 0.2 seconds, so rubs must come faster than this to build past
       // 100.
       losingTimer += Time.deltaTime;
       if(losingTimer>0.2)
        {
            losingTimer = 0;
            // Decay stops at zero or below, so heat can go as low as -19 but never lower.
            if(heat>0)
            {
                heat -= 20;
            }
        }
 
        // Above 100 the first child and its first child are shown and Fire is marked firing each
        // frame.
        if (heat>100)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).GetComponent<Fire>().firing = true;
        }
        print(heat);
        
    }
    public bool add(int number)
    {
        heat +=number;
        if (heat > 100)
        {
            return true;
        }
        
        return false;
    }
}
