/*
 * When the button is pressed, casts a ray from the camera centre and destroys the item it hits,
 * playing a sound.
 */
using UnityEngine;

public class AxeDestroy : MonoBehaviour
{

    private Camera _fpsCam;
    private AudioSource _audioSource;
    public float weaponRange = 5f;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent also checks this object, so the camera can be here or on any
        // parent.
        _fpsCam = GetComponentInParent<Camera>();
        _audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (CnControls.CnInputManager.GetButtonDown("MyButton"))
        {
            DestroyItem();
        }
    }

    private void DestroyItem()
    {
        Vector3 rayOrigin = _fpsCam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0f));
        RaycastHit hit;

        if (Physics.Raycast(rayOrigin, _fpsCam.transform.forward, out hit, weaponRange))
        {
            UI_Item uiItem = hit.collider.gameObject.GetComponent<UI_Item>();

            // Only objects with an enabled UI_Item and no ItemMove are destroyed; other hits are
            // ignored.
            if (uiItem != null && uiItem.enabled == true && !hit.collider.gameObject.GetComponent<ItemMove>())
            {
                _audioSource.Play();
                Destroy(hit.collider.gameObject);
            }
        }
    }

}
