using UnityEngine;
using System.Collections;

public class fps_ : MonoBehaviour
{
    int FramesPerSec;
    float tempo;
    float fps2;
    string fps;
    int frames = 0;
    float frequency = 1.0f; //intervalo do tempo de atualizçao

    void Start()
    {
        // Execute the coroutine
        StartCoroutine(FPS());
    }

    IEnumerator FPS()
    {
        // Infinite loop executed every "frequency" secondes.
        while (true)
        {
            // Update count
            int lastFrameCount = Time.frameCount;
            // Update time
            float lastTime = Time.realtimeSinceStartup;
            // Wait for "frequency" seconds
            yield return new WaitForSeconds(frequency);
            // Calculate the time between the call
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            // Calculate the number of frame since then
            int frameCount = Time.frameCount - lastFrameCount;
            // Print the fps
            fps = string.Format("FPS: {0}", Mathf.RoundToInt(frameCount / timeSpan));
        }
    }

    private void OnGUI()
    {
        GUI.Label(new Rect(Screen.width - 100, 10, 150, 20), fps);
    }
}
