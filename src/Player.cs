/*
 * Drives the player's gathering and fire-making. F picks up wood into the right hand and stones
 * into the left, E and Q throw them, and R combines both into an axe. Trigger contact with tagged
 * objects runs tree cutting through Tree and fire lighting through Trunk. The right and left flags
 * record what each hand holds and gate every action.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Player : MonoBehaviour
{

    public float actionTimer;
    /// <summary>
    /// Set when the right hand holds wood or the left holds a stone; cleared again on throwing or
    /// crafting.
    /// </summary>
    public bool right, left;

    public bool hasAxe;
    /// <summary>
    /// Set once the trunk reports it is lit, so further F presses on it do nothing until the player
    /// leaves its trigger.
    /// </summary>
    public bool fired;
    public GameObject RightHand, LeftHand, pickedWood, pickedStone;
    public GameObject AXE;
    public Transform branches;
    public Transform stones;
    // Start is called before the first frame update
    void Start()
    {
        actionTimer = 0.7f;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.R))
        {
            // Crafting uses up both held items: the hands are hidden with the picked objects still
            // parented and inactive inside them, and the axe takes their place.
            if (right && left)
            {
                hasAxe = true;
                RightHand.SetActive(false);
                LeftHand.SetActive(false);
                AXE.SetActive(true);
                left = false;
                right = false;
            }
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            if(left)
            {
                
                pickedStone.SetActive(true);
                // Reparenting under stones detaches the stone from the hand before the forward
                // impulse of 5 throws it.
                pickedStone.transform.parent = stones;
                LeftHand.SetActive(false);
                left = false;
                pickedStone.GetComponent<Rigidbody>().AddForce(transform.forward * 5, ForceMode.Impulse);
            }
        }
        if (Input.GetKeyDown(KeyCode.E))
        {
            if(right)
            {
                pickedWood.SetActive(true);
                pickedWood.transform.parent = branches;
                RightHand.SetActive(false);
                right = false;
                pickedWood.GetComponent<Rigidbody>().AddForce(transform.forward*5,ForceMode.Impulse);
                // The axe was hidden when the wood was picked up, so it reappears once the right
                // hand is empty.
                if (hasAxe)
                {
                    AXE.SetActive(true);
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        // Leaving the trunk restores the hand animation and clears fired, so the trunk can be
        // worked again on return.
        if (other.tag=="Trunk")
        {
            RightHand.GetComponent<Animator>().enabled = true;
            fired = false;
            RightHand.GetComponent<Animator>().SetBool("Start", false);
        } 
    }
    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "Tree")
        {
            // Cutting needs F held, the axe and an empty right hand; otherwise the tree stops
            // shaking on every physics step the player stays in its trigger.
            if (Input.GetKey (KeyCode.F)&&hasAxe && !right)
            {

                 AXE.GetComponent<Animator>().SetBool("Cutting", true);
                // Shaking returns true only on the call that fells the tree, which ends the swing
                // animation.
                if (other.GetComponent<Tree>().Shaking())
                {
                    AXE.GetComponent<Animator>().SetBool("Cutting", false);
                }
               

            }
            else
            {
                AXE.GetComponent<Animator>().SetBool("Cutting", false);
                other.GetComponent<Tree>().StopShaking();
            }
        }
        if(other.tag == "Wood")
        {
            if (Input.GetKeyDown(KeyCode.F) && !right)
            {
                RightHand.SetActive(true);
                pickedWood = other.gameObject;
                // The wood rides inside the hand object, snapped to its position, and stays
                // deactivated until thrown.
                pickedWood.transform.parent = RightHand.transform;
                other.transform.position = RightHand.transform.position;
                other.gameObject.SetActive(false);
                right = true;
                if(AXE.activeSelf)
                {
                    AXE.SetActive(false);
                }
            }
        }
        if (other.tag == "SmallStone")
        {
            if (Input.GetKeyDown(KeyCode.F) && !left)
            {
                LeftHand.SetActive(true);
                pickedStone = other.gameObject;
                pickedStone.transform.parent = LeftHand.transform;
                other.transform.position = LeftHand.transform.position;
                other.gameObject.SetActive(false);
                left = true;
            }
        }
        if(other.tag == "Trunk")
        {
            if(right)
            {
                // localRotation.z is a quaternion component, not degrees; past -0.4 the animator
                // is switched off so it stops overwriting the hand's rotation.
                if(RightHand.transform.localRotation.z< -0.4f&&!fired)
                {
                    RightHand.GetComponent<Animator>().enabled = false;
                }
 
                if(Input.GetKeyDown (KeyCode.F)&&!fired)
                {
                    RightHand.GetComponent<Animator>().SetBool("Start", true);
                   
                    RightHand.transform.Rotate (20,0,0);
                    
                    // Each press adds 13 heat, and add returns true once heat exceeds 100. Eight
                    // quick presses from zero reach 104, but the trunk loses 20 every 0.2 seconds,
                    // so slower presses may never get there.
                    if(other.GetComponent<Trunk>().add(13)&&!fired)
                    {//火已经点着
                        fired = true;
                        RightHand.GetComponent<Animator>().enabled = true;
                        RightHand.GetComponent<Animator>().SetBool("Start", false);
                    }
                }
                
                
            }
        }
    }

}
