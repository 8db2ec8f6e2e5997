/*
 * Throws and recalls the hook on each press of the shared action button, and mirrors the hook's
 * state in the player's animator. Throwing hands the hook to physics and launches it along its
 * local right axis, and touching water freezes it in place. The next press snaps it back under
 * startPoint with physics and its collider off. isThrown flips at the end of every Throwhook call,
 * so the two branches alternate.
 */
using UnityEngine;
using CnControls;

public class HookFly : MonoBehaviour
{
    public GameObject startPoint;
    public Animator playerAnimator;
    
    private bool isThrown;

    private AudioSource _audioSource;
    void Start()
    {
        isThrown = false;
        transform.rotation = startPoint.transform.rotation;
        transform.position = startPoint.transform.position;

        _audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CnInputManager.GetButtonDown("MyButton"))
        {
            Throwhook();
        }
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable isThrown is still false; after a
        // later re-enable the animator picks up the kept state.
        SetPlayerAnimator(isThrown);
    }

    private void OnDisable()
    {
        SetPlayerAnimator(false);
    }

    void SetPlayerAnimator(bool state)
    {
        playerAnimator.SetBool("isThrown", state);
        Debug.Log("Animator " + state);
    }

    void OnTriggerEnter(Collider other)
    {
	    if (other.tag == "Water")
	    {
		    GetComponent<Rigidbody>().isKinematic = true;
	    }
    }

    public void Throwhook()
    {
	    if (!isThrown)
	    {
		    GetComponent<Rigidbody>().isKinematic = false; 
		    // Launches at 10 units per second along the hook's local right axis.
		    GetComponent<Rigidbody>().velocity = transform.right*10;
		    GetComponent<Collider>().enabled = true;
		    transform.parent = null;
		    _audioSource.Play();

		    SetPlayerAnimator(!isThrown);
	    }
	    else
	    {
			GetComponent<Rigidbody>().isKinematic = true;
		    transform.parent = startPoint.transform;
		    transform.position = startPoint.transform.position;
		    transform.rotation = startPoint.transform.rotation;
		    // Reparenting keeps the world scale by changing localScale, so localScale is reset to
		    // one here.
		    transform.localScale = Vector3.one;
		    GetComponent<Collider>().enabled = false;
			SetPlayerAnimator(!isThrown);
	    }

	    isThrown = !isThrown;
    }
}
