using UnityEngine;

/// <summary>
/// Shows or hides the play canvas. It disables the Canvas component rather than the object, so
/// LevelRequiers can still Find the objects on the canvas before Play shows it.
/// </summary>
public class TransitManager : MonoBehaviour {

    public Canvas playCanvas;

    public void setPlayCanvasActive(bool active)
    {
        playCanvas.enabled = active;
    }
}
