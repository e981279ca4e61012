/*
 * Shows current, average, lowest and highest frames per second as GUI labels. Update uses 1 /
 * deltaTime, capped at 100, and skips the first 201 frames before keeping a running average and
 * extremes. Stats update only in the Windows editor unless showFpsOnAllDevices is set; elsewhere
 * Update switches the labels off.
 */
using UnityEngine;

namespace ZenraLia.UI
{
    public class FpsCounter : MonoBehaviour
    {
        // Attach this to a GUIText to make a frame rate indicator.
        private string fps = string.Empty;
        private string fpsAvg = string.Empty;
        private string fpsLowest = string.Empty;
        private string fpsHighest = string.Empty;

        /// <summary>
        /// Starts at 1000 so the first averaged frame, at most 100, replaces it.
        /// </summary>
        private float lowest = 1000;
        private float highest = 0;

        private float count = 0;
        private float average = 0;
        private bool canAverageFPS = false;
        private int countToStartAverageFPS = 0;

        private bool showFpsOnAllDevices = false;

        public bool showLabel = true;

        public void Start()
        {
        }

        public void ToggleLabel()
        {
            showLabel = !showLabel;
        }

        public void OnGUI()
        {
            if (showLabel)
            {
                GUI.Label(new Rect(10, 10, 100, 40), "FPS");
                GUI.Label(new Rect(10, 25, 100, 40), fps);
                GUI.Label(new Rect(10, 40, 100, 40), fpsAvg);
                GUI.Label(new Rect(10, 55, 100, 40), fpsLowest);
                GUI.Label(new Rect(10, 70, 100, 40), fpsHighest);
            }
        }

        private void Update()
        {
            if (showLabel)
            {
                if (Application.platform == RuntimePlatform.WindowsEditor || showFpsOnAllDevices)
                {
                    float fpsResult = 1f / Time.deltaTime;
                    // Capped, so a 5 ms frame, which would read 200, counts as 100 in every
                    // statistic.
                    if (fpsResult > 100)
                        fpsResult = 100;

                    fps = ((int)(fpsResult)).ToString() + " Current";

                    if (canAverageFPS)
                    {
                        average += fpsResult;
                        count++;
                        // Mean of all frames since averaging began: frames at 50 and 100 give 150
                        // / 2 = 75.
                        fpsAvg = ((int)(average / count)).ToString() + " Average";

                        if (fpsResult > highest)
                            highest = fpsResult;

                        if (fpsResult < lowest)
                            lowest = fpsResult;

                        fpsLowest = ((int)(lowest)).ToString() + " Lowest";
                        fpsHighest = ((int)(highest)).ToString() + " Highest";
                    }
                    else
                    {
                        countToStartAverageFPS++;
                        // Becomes true on the 201st frame, which is itself not averaged.
                        if (countToStartAverageFPS > 200)
                        {
                            canAverageFPS = true;
                        }
                    }
                }
                else
                {
                    // Once off, Update skips all work. ToggleLabel turns it back on, but on these
                    // platforms the next Update turns it off again.
                    showLabel = false;
                }
            }
        }
    }
}
