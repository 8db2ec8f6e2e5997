/*
 * Toggles a spear between held and thrown each time the MyButton input goes down, and returns it
 * to startPoint on any trigger or collision. Throw releases the spear as a physics body, while
 * ReturnSpear re-parents and freezes it. Both keep the player animator's isThrown flag in step
 * with _isThrown.
 */
using UnityEngine;
using CnControls;

public class SpearAttack : MonoBehaviour {
	public GameObject startPoint;
	public Animator playerAnimator;

	[SerializeField]
	float _damage = 10f;

	AudioSource _audioSource;

	bool _isThrown;

	public float Damage {
		get {
			return _damage;
		}
	}

	void Start()
	{
		_isThrown = false;
		transform.rotation = startPoint.transform.rotation;
		transform.position = startPoint.transform.position;
		_audioSource = GetComponent<AudioSource>();
	}

	void OnEnable()
	{
		// Re-enabling restores the animator flag to match the current throw state, since OnDisable
		// clears it.
		SetPlayerAnimator(_isThrown);
	}

	void OnDisable()
	{
		SetPlayerAnimator(false);
	}

	void SetPlayerAnimator(bool state) {
		playerAnimator.SetBool("isThrown", state);
		Debug.Log("Animator " + state);
	}

	void Update()
	{
		if(CnInputManager.GetButtonDown("MyButton")) {
			Throw();
		}
	}

	/// <summary>
	/// Any trigger or collision, hit or not, brings the spear back to the start point, ready to be
	/// thrown again.
	/// </summary>
	void OnTriggerEnter(Collider other) {	
		ReturnSpear();
		_isThrown = false;
	}

	void OnCollisionEnter(Collision collision)
	{
		ReturnSpear();
		_isThrown = false;
	}

	public void Throw() {
		if(!_isThrown) {
			GetComponent<Rigidbody>().isKinematic = false;
			GetComponent<Rigidbody>().velocity = transform.right * 10;
			GetComponent<Collider>().enabled = true;
        	transform.parent = null;
			_audioSource.Play();
			SetPlayerAnimator(true);
		} else {
			ReturnSpear();
		}
		// Toggled after either branch, so a second press while thrown recalls the spear.
		_isThrown = !_isThrown;
	}

	void ReturnSpear() {
		GetComponent<Rigidbody>().isKinematic = true;
		transform.parent = startPoint.transform;
		transform.position = startPoint.transform.position;
		transform.rotation = startPoint.transform.rotation;
		transform.localScale = Vector3.one;
		GetComponent<Collider>().enabled = false;
		SetPlayerAnimator(false);
	}
}
