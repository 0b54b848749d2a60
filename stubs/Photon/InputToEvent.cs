// Stand-in for Photon PUN classic: the InputToEvent utility script (drag state from mouse or touch)
using UnityEngine;

public class InputToEvent : MonoBehaviour
{
    Vector2 pressPosition;
    Vector2 currentPosition;

    public bool Dragging { get; private set; }

    public Vector2 DragVector
    {
        get { return Dragging ? new Vector2(currentPosition.x - pressPosition.x, currentPosition.y - pressPosition.y) : Vector2.zero; }
    }

    /// <summary>
    /// Unlike PUN's script, no pointed-at object is raycast or sent OnPress, OnClick or OnRelease.
    /// </summary>
    void Update()
    {
        bool held = false;
        Vector2 position = Vector2.zero;
        if (Input.touchCount > 0)
        {
            held = true;
            position = Input.GetTouch(0).position;
        }
        else if (Input.GetMouseButton(0))
        {
            held = true;
            Vector3 m = Input.mousePosition;
            position = new Vector2(m.x, m.y);
        }

        if (held && !Dragging) pressPosition = position;
        currentPosition = position;
        Dragging = held;
    }
}
