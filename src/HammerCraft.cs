using CnControls;
using UnityEngine;

/// <summary>
/// Keeps a canvas reference for the hammer; the button poll currently has no effect.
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
	    }
    }
}
