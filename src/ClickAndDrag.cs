using UnityEngine;


/// <summary>
/// A class to control objects by dragging them with the mouse.
/// </summary>
/// <remarks>
/// Similar to the InputToEvent component (and automatically used by it) but meant to be put on 3D objects.
/// The object has to have a collider to be hit by the mouse ray.
/// </remarks>
public class ClickAndDrag : Photon.MonoBehaviour
{
    private Vector3 camOnPress;
    private bool following;
    private float factor = -0.1f;

    void Update()
    {
        if (!this.photonView.isMine)
        {
            return;
        }

        
            InputToEvent itev = Camera.main.GetComponent<InputToEvent>();
            if (itev == null)
            {
                return;
            }

            if (!this.following)
            {
                if (itev.Dragging)
                {
                    // camOnPress holds the object's position at drag start, not the camera's; each
                    // frame's target is offset from it.
                    this.camOnPress = this.transform.position;
                    this.following = true;
                }
                else
                {
                    return;
                }
            }
            else if (itev.Dragging)
            {
                // Drag x moves world x and drag y world z; with factor -0.1, a drag of (100, 0)
                // puts the target 10 units along +x.
                Vector3 target = this.camOnPress - new Vector3(itev.DragVector.x, 0, itev.DragVector.y) * this.factor;
                this.transform.position = Vector3.Lerp(this.transform.position, target, Time.deltaTime * 0.5f);
            }
            else
            {
                this.camOnPress = Vector3.zero;
                this.following = false;
            }
        
    }
}
