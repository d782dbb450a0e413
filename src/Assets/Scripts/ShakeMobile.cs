/*
 * Detects device shakes by smoothing the accelerometer reading each frame and flagging frames
 * where the raw reading strays from the smoothed one by more than a threshold. Update sets the
 * public shaked flag for that one frame, logs the event, and starts a coroutine that blocks
 * further detections for tempoEspera seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ShakeMobile : MonoBehaviour
{
	public float accelerometerUpdateInterval = 1.0f / 60.0f;
	public float lowPassKernelWidthInSeconds = 1.0f;
	public float shakeDetectionThreshold = 2.0f;

	private float lowPassFilterFactor;
	private Vector3 lowPassValue = Vector3.zero;
	private Vector3 acceleration;
    private Vector3 deltaAcceleration;
    public bool shaked; 
    private bool waiting;
    public float tempoEspera = 5.0f;

	// Use this for initialization
	void Start ()
	{
		// Fraction of the gap to the new reading closed each frame; with the defaults it is (1/60)
		// / 1, about 0.0167.
		lowPassFilterFactor = accelerometerUpdateInterval / lowPassKernelWidthInSeconds;
		// Squared because Update compares it with sqrMagnitude; the default 2 becomes 4.
		shakeDetectionThreshold *= shakeDetectionThreshold;
		lowPassValue = Input.acceleration;
	}
    IEnumerator Wait()
    {
        waiting = true;
        yield return new WaitForSeconds(tempoEspera);
        waiting = false;
    }
	
	// Update is called once per frame
	void Update()
	{

		// Reset every frame, so shaked is true only in the frame where a shake is detected.
		shaked = false;
		acceleration = Input.acceleration;
		lowPassValue = Vector3.Lerp(lowPassValue,acceleration,lowPassFilterFactor);
		// How far the current reading departs from the smoothed trend.
		deltaAcceleration = acceleration - lowPassValue;

        // Quando dissociada a espera, pode detectar de novo, porém, caso aconteça velhas detecções tenham foco, é para valer
        if (!waiting && deltaAcceleration.sqrMagnitude >= shakeDetectionThreshold)
        { 
			 
            if (Application.isMobilePlatform)
            {
                // Empties the on-screen log once it exceeds 100 characters so the text does not
                // keep growing.
                if ((GameObject.Find("DebugMobile").GetComponent<Text>().text).Length > 100)
                { 
                    GameObject.Find("DebugMobile").GetComponent<Text>().text = string.Empty;
                }

                GameObject.Find("DebugMobile").GetComponent<Text>().text += Time.time + ": " + deltaAcceleration.sqrMagnitude  + "\n";
            }
            else
            {
                Debug.Log("Shake event detected at time "+Time.time);
            }
            
            
            shaked = true;
            StartCoroutine("Wait");
        } 
    }
}
