/*
 * Rescales from the scale captured in Awake: a width factor of 0.8 shrinks y to 0.8, and 1.25
 * shrinks x to 0.8, so repeated calls never compound.
 */
using UnityEngine;

public class ResolutionAdjustment : MonoBehaviour {

    private Vector3 mDefaultScale;

    void OnResolutionAdjustment( float iScaleWidth )
    {
        Vector3 scale = mDefaultScale;

        // For Logo.
        if ( iScaleWidth < 1.0f )
        {
            scale.y *= iScaleWidth;
        }
        else 
        {
            scale.x *= 1.0f / iScaleWidth;
        }

        transform.localScale = scale;
    }

    void Awake()
    {
        mDefaultScale = transform.localScale;
    }
}
