/*
 * Shows a smoothed frame time and frame rate on a label every frame.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	float deltaTime = 0.0f;
	public UILabel fpsLabel;


  void Update ()
  {
    // Moves 10% toward each new unscaled frame time, e.g. 0.020 and 0.030 give 0.021.
    deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    float msec = deltaTime * 1000.0f;
    float fps = 1.0f / deltaTime;
    fpsLabel.text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
  }
}
