/*
 * Cycles the camera background through Colors, blending each entry into the next over
 * SecondsFromColorToNext seconds and wrapping from the last back to the first. Stop turns off the
 * per-frame update.
 */
using UnityEngine;
using System.Collections.Generic;



public class BackgroundColor : MonoBehaviour {
	public static BackgroundColor Instance;

    public List<Color> Colors = new List<Color>();
    public Camera m_TargetCamera;
	public float SecondsFromColorToNext;
	private float t;
	private int i,j;
     
    
    void Awake()
    {
		Instance = this;
	}
    // Use this for initialization
    void Start () {
	}

	void Update()
	{
		ChangeColor ();
	}
    void ChangeColor()
    {
		// With 3 colors and 2 seconds per step, at 5 s i = (int)2.5 % 3 = 2. j wraps to 0, and t =
		// (5 % 2) / 2 = 0.5, halfway.
		i = (int)(Time.timeSinceLevelLoad / SecondsFromColorToNext) % Colors.Count;
		if (i == Colors.Count - 1)
			j = 0;
		else
			j = i + 1;

		t = Time.timeSinceLevelLoad % SecondsFromColorToNext;
		t = t/ SecondsFromColorToNext;
		m_TargetCamera.backgroundColor = Color.Lerp(Colors[i], Colors[j], t);





    }
    public void Stop()
    {
        CancelInvoke();
        enabled = false;
    }

}
