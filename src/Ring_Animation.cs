/*
 * Loops a pulse on a UI ring. Every LifeSpan seconds the ring snaps back to its starting scale and
 * colour; Update then grows it toward MaxScale and fades it toward ColTrans, copying the colour to
 * Im2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ring_Animation : MonoBehaviour
{
    public float LifeSpan;
    public float SpeedScale;
    public float SpeedColor;

    public float MaxScale;

    public float TargetScale;
    public Color TargetColor;

    public Color ColTrans;
    public Color ColDefault;
    public float ScaleDefault;

    public Image Im,Im2;

    public Transform MainObj, PosLeft, PosRight;

    private void OnEnable()
    {
        // Each time the object is enabled, it is placed on the side stored in ControlSide, with 0
        // meaning left.
        SetSides();
    }

    public void SetSides()
    {
        if (PlayerPrefs.GetInt("ControlSide", 0) == 0)
        {
            MainObj.position = PosLeft.position;
        }
        else
        {
            MainObj.position = PosRight.position;
        }
    }

    void ResetValues()
    {
        Im.color = ColDefault;

        transform.localScale = Vector3.one * ScaleDefault;
        TargetScale = MaxScale;
        TargetColor = ColTrans;

        // Reschedules itself, so the one call from Start keeps the cycle going.
        Invoke("ResetValues", LifeSpan);
    }

    void Start()
    {
        // Captured before the first reset so the defaults hold the object's starting values.
        ColDefault = Im.color;
        ScaleDefault = transform.localScale.x;

        ResetValues();
    }
    
    void Update()
    {
        transform.localScale = Vector3.MoveTowards(transform.localScale,Vector3.one*TargetScale,SpeedScale*Time.deltaTime);
        // Lerp with a per-frame factor eases out: at a SpeedColor of 3 and 60 fps, each frame
        // closes 5% of the remaining gap.
        Im.color = Color.Lerp(Im.color,TargetColor,SpeedColor*Time.deltaTime);

        Im2.color = Im.color;
    }
}
