using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the average frame rate every updateInterval seconds: red below 10, yellow below 30, green
/// otherwise.
/// </summary>
public class FPSCounter : MonoBehaviour {
	
	public Text text;
	public float updateInterval = 0.5F;
	
	private float accum = 0; // FPS accumulated over the interval
	private int frames = 0; // Frames drawn over the interval
	private float timeleft; // Left time for current interval

	void Start()
	{
		timeleft = updateInterval;
	}

	void Update()
	{
		timeleft -= Time.deltaTime;
		// timeScale/deltaTime is one frame's rate. For example, 30 frames at 60 FPS sum to 1800,
		// and 1800/30 gives 60.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		if( timeleft <= 0.0 )
		{
			//Get the current FPS
			float fps = accum/frames;

			//Format the FPS for displaying
			string format = System.String.Format("{0:F2} FPS",fps);

			//Update the text
			text.text = format;

			//Change color of text depending on fps
			if(fps < 10)
				text.color = Color.red;
			else if(fps < 30)
				text.color = Color.yellow;
			else
				text.color = Color.green;
		
			//	Reset
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
