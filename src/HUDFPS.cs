using UnityEngine;

/// <summary>
/// Averages per-frame FPS over updateInterval seconds and sends the result to DebugHUD under the
/// "FPS" category.
/// </summary>
public class HUDFPS : MonoBehaviour {
	#region Fields
	public float updateInterval = 0.5f;
	
	// Internal globals
	private float accum = 0f; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	#endregion
	
	// Use this for initialization
	void Start () {
		timeleft = updateInterval;
	}
	
	// Update is called once per frame
	void Update () {
		timeleft -= Time.deltaTime;
		// timeScale / deltaTime gives instantaneous FPS scaled by time scale; a timeScale of 0
		// reads as 0 FPS.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0) {
			// display two fractional digits (f2 format)
			float fps = accum / frames;
			// Example: 30 frames with an accum of 1800 gives "60.00 FPS".
			string format = string.Format("{0:F2} FPS", fps);
			DebugHUD.Log("FPS", format);
			timeleft = updateInterval;
			accum = 0f;
			frames = 0;
		}
	}
}
