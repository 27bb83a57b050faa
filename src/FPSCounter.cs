/*
 * Shows the frame rate on the UILabel that RequireComponent keeps on this object, recalculated by
 * a coroutine that Start launches once and that loops indefinitely.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class FPSCounter : MonoBehaviour
{
    public float frequency = 0.5f;  // The update frequency of the fps
    public int FramesPerSec { get; protected set; }

    void Start()
    {
        StartCoroutine(FPS());
    }

    System.Collections.IEnumerator FPS()
    {
        // Infinite loop executed every frequency seconds.
        while (true)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;

            yield return new WaitForSeconds(frequency);

            // Real time is used so Time.timeScale cannot skew the rate; e.g. 30 frames over 0.5 s
            // rounds to 60.
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            /* Display it */
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            GetComponent<UILabel>().text = FramesPerSec.ToString() + " fps";
        }
    }
}
