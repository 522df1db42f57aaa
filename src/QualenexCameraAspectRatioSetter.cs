/*
 * Letterboxes or pillarboxes this camera so its viewport keeps a 1.6 width-to-height ratio,
 * centred on screen.
 */
using UnityEngine;

public class QualenexCameraAspectRatioSetter : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		float targetaspect = 1.6f;

		float windowaspect = (float)Screen.width / Screen.height;

		float scaleheight = windowaspect / targetaspect;

		Camera c = GetComponent<Camera> ();
		// At 1920x1080 the ratio is 1.111, so the else branch sets width 0.9 and x 0.05, which
		// adds bars at the sides.
		if (scaleheight < 1.0f) {
			Rect rect = c.rect;

			rect.width = 1.0f;
			rect.height = scaleheight;
			rect.x = 0;
			rect.y = (1.0f - scaleheight) / 2.0f;

			c.rect = rect;
		} else {
			float scalewidth = 1.0f / scaleheight;

			Rect rect = c.rect;

			rect.width = scalewidth;
			rect.height = 1.0f;
			rect.x = (1.0f - scalewidth) / 2.0f;
			rect.y = 0;

			c.rect = rect;
		}

	}

}
