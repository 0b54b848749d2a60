/*
 * Shared transparency shader and colour, and the reference Diff shader, for blocking objects.
 */
using UnityEngine;

public class BlockingProperties : MonoBehaviour {

    public Shader STrans;
    public Color CTrans;

    public Shader Diff;

}
