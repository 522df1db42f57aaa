using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns the listed lights off before this camera culls and back on after it renders.
/// </summary>
public class IgnoreLightning : MonoBehaviour
{
    public List<Light> Lights;
    /// <summary>
    /// Only runs on a GameObject with a Camera; OnPostRender turns the lights back on.
    /// </summary>
    void OnPreCull()
    {
        foreach (Light m in Lights)
        {
            m.enabled = false;
        }
    }
    void OnPostRender()
    {
        foreach (Light m in Lights)
        {
            m.enabled = true;
        }
    }
}
