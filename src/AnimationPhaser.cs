/*
 * Hides the GameManager next button while this component is enabled and shows it again when
 * disabled; TurnOffRootMotion stops root motion on the main camera's Animator.
 */
using UnityEngine;
using ConsoliDLL;

public class AnimationPhaser : MonoBehaviour
{
    bool once;

    private void OnEnable()
    {
        GameManager.instance.NextButton.SetActive(false);
    }
    private void OnDisable()
    {
        GameManager.instance.NextButton.SetActive(true);
    }
    void TurnOffRootMotion()
    {
        Camera.main.gameObject.GetComponent<Animator>().applyRootMotion = false;
    }
}
