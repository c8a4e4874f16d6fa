/*
 * Renders the main camera into a temporary screen-sized RenderTexture and copies it into a new
 * RGB24 Texture2D, which the caller then owns.
 */
using UnityEngine;

public class TakeScreenShot : MonoBehaviour {

	public static Texture2D ScreenShot(){
		RenderTexture rt = new RenderTexture(Screen.width, Screen.height, 24);
		Camera.main.targetTexture = rt;
		Camera.main.Render ();
		RenderTexture.active = rt;
		Texture2D screenShot = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		screenShot.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		// Active texture and camera target are reset before the RenderTexture is destroyed, so the
		// camera draws to the screen again.
		RenderTexture.active = null;
		Camera.main.targetTexture = null;
		Destroy(rt);
		return screenShot;
	}
}
