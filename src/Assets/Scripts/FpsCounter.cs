/*
 * Counts frames over roughly one-second windows and shows the rounded average frame rate in a
 * TextMeshPro label.
 */
using TMPro;
using UnityEngine;

public class FpsCounter : MonoBehaviour
{
    public TextMeshProUGUI FpsText;
    private float pollingTime = 1f;
    private float time;
    private int frameCount;
    

    void Update()
    {
        time += Time.deltaTime;

        frameCount++;

        if (time >= pollingTime)
        {
            int frameRate = Mathf.RoundToInt(frameCount / time);
           FpsText.text =frameRate.ToString() + " FPS";
            // Subtracting rather than zeroing carries any overshoot into the next window, so 1.02
            // seconds leaves 0.02 already counted.
            time -= pollingTime;
            frameCount = 0;
        }
    }
}
