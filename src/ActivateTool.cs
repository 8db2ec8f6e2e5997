/*
 * Each physics step casts a ray one unit along the object's forward axis and sets the use UI from
 * the ITool it hits: a labelled button for an idle tool, a fill timer for a busy one, and nothing
 * otherwise. Update only reads the input and calls Activate on the hit that CheckTool last stored,
 * so the two loops share that single field.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActivateTool : MonoBehaviour
{
    [SerializeField] private GameObject _buttonUse;
    [SerializeField] private Text _textUse;
    [SerializeField] private Image _timerUse;
    /// <summary>
    /// Kept from the last ray cast so the use button acts on whatever was hit in the last step.
    /// </summary>
    RaycastHit hit;

    void Start()
    {
         _buttonUse.SetActive(false);
    }

    void FixedUpdate()
    {
        CheckTool();
    }

    // A button is down for one frame only, so it is read every frame, not every physics step.
    void Update()
    {
        if (CnControls.CnInputManager.GetButtonDown("Use"))
        {
            onActivateTool();
        }
    }

    private void CheckTool()
    {
        // TransformDirection turns local forward into world space, so the ray turns with the
        // object.
        if(Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out hit, 1f))
        {
            if (hit.collider.gameObject.GetComponent<ITool>() != null && hit.collider.gameObject.GetComponent<ITool>().inUse == false)
            {
                _buttonUse.SetActive(true);
                if (hit.collider.gameObject.GetComponent<ITool>().messageOnButton != null)
                    _textUse.text = hit.collider.gameObject.GetComponent<ITool>().messageOnButton;
                else
                    _textUse.text = "USE";
                // The timer is hidden here so an idle tool never shows the fill left from an
                // earlier use.
                _timerUse.gameObject.SetActive(false);
            }
            else if (hit.collider.gameObject.GetComponent<ITool>() != null && hit.collider.gameObject.GetComponent<ITool>().inUse == true)
            {
                _buttonUse.SetActive(false);
                // fillAmount runs from 0 to 1; CookingStationTool counts timeToUse down from 1, so
                // the image empties as the work ends.
                ShowUseTimer(hit.collider.gameObject.GetComponent<ITool>().timeToUse);
                _timerUse.gameObject.SetActive(true);
            }
            else
                DeactivateUI();
        }
        else
            DeactivateUI();
    }

    private void onActivateTool()
    {
        // Does nothing when the stored hit has no collider or its object has no ITool.
        if (hit.collider != null && hit.collider.gameObject.GetComponent<ITool>() != null)
            hit.collider.gameObject.GetComponent<ITool>().Activate();
    }

    private void ShowUseTimer(float time)
    {
        _timerUse.fillAmount = time;
    }

    private void DeactivateUI()
    {
        _buttonUse.SetActive(false);
        _timerUse.gameObject.SetActive(false);
    }

}
