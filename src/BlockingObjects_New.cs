/*
 * Makes a blocking object see-through and restores it. On start it takes its own renderer's
 * material, or the one from AssociateObjects. It remembers the original shader and, for the Diff
 * shader, its colour, then turns transparent at once.
 */
using UnityEngine;

public class BlockingObjects_New : MonoBehaviour
{
    public Material M;
    public Color Col_Default;

    public Shader Sh_Default;

    private BlockingProperties BPr;
    private Color C;

    void Start ()
    {

        BPr = Camera.main.GetComponent<BlockingProperties>();
        
        if (GetComponent<Renderer>())
        {
            M = GetComponent<Renderer>().material;
        }
        else if (GetComponent<AssociateObjects>())
        {
            M = GetComponent<AssociateObjects>().TargetRenderer.material;
        }

        if (M)
        {
            if (M.shader == BPr.Diff)
            {
                Col_Default = M.color;
            }
            Sh_Default = M.shader;
            MakeTransparent();
        }
        
    }

    public void MakeTransparent()
    {
        if (M)
        {
            M.shader = BPr.STrans;
            // Diff materials keep their own colour and take only alpha from CTrans; other
            // materials take CTrans whole.
            if (Sh_Default == BPr.Diff)
            {
                C = Col_Default;
                C.a = BPr.CTrans.a;
                M.color = C;
            }
            else
                M.color = BPr.CTrans;
        }
    }

    /// <summary>
    /// Restores the saved shader, and for Diff materials the saved colour as well.
    /// </summary>
    public void MakeDefault()
    {
        if (M)
        {
            M.shader = Sh_Default;
            if (M.shader == BPr.Diff)
                M.color = Col_Default;
        }
    }
}
