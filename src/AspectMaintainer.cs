/*
 * Start is empty, so the component has no runtime effect.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class AspectMaintainer : MonoBehaviour
{
    void Start()
    {
    }
}
