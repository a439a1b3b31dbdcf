/*
 * Counts down a tree's remaining hits while the player's axe works on it, and drives its shaking
 * and falling animation and sound through the Animator integer "Start".
 */
using UnityEngine;

public class Tree : MonoBehaviour
{
    public int hp;
    public AudioClip falling;
    public bool fall;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        hp = 6;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.V))
        {
            GetComponent<AudioSource>().Play();
        }
    }
    public void StopShaking()
    {
        // After the fall, the falling animation and sound are left running.
        if(!fall)
        {
            GetComponent<Animator>().SetInteger("Start", 0);
            GetComponent<AudioSource>().Stop();
        }
    }
    public bool Shaking()
    {
        if (!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
        // Adding half of deltaTime per call costs one hp about every two seconds of steady
        // cutting, so the starting 6 hp last about twelve seconds. The timer is not reset when
        // shaking stops, so progress carries over.
        timer += Time.deltaTime/2;
        if(timer >1)
        {
            hp--;
            timer = 0;
        }
        // fall makes this branch run once: it shows the parent's first child, makes the collider
        // non-convex, switches the audio to the falling clip and returns true only that time.
        if(hp<=0&&!fall)
        {
            transform.parent.GetChild(0).gameObject.SetActive(true);
            
            GetComponent<MeshCollider>().convex = false;
            GetComponent<Animator>().SetInteger("Start",2);
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = falling;
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().Play();
            }
           
            fall = true;
            return true;
            
        }
        else if(hp>0)
        {
            GetComponent<Animator>().SetInteger("Start", 1);
            print("7");
        }
        return false;
    }
}
