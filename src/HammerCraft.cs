using CnControls;
using UnityEngine;

/// <summary>
/// The hammer: the action button crafts an object through the canvas and opens the craft panel.
/// </summary>
public class HammerCraft : MonoBehaviour
{
    private GameCanvas gameCanvas;
    void Start()
    {
	    gameCanvas = FindObjectOfType<GameCanvas>();
    }

    void Update()
    {
	    
	    if (CnInputManager.GetButtonDown("MyButton"))
	    {
		    gameCanvas.ButtonCraft();
	    }
    }
}
