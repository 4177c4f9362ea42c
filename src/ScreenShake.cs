/*
 * Shakes a camera while the static isshakeCamera flag is set. It moves the viewport rectangle to a
 * random offset of up to shakeDelta in each direction, about 60 times a second. When shakeTime
 * runs out, Reset restores the full-screen viewport and clears the flag, so another shake needs
 * the flag to be set again.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{

    public float shakeTime;
    float fps;
    float frameTime;
    public float shakeDelta;

    public Camera cam;

    public static bool isshakeCamera = false;

    // Start is called before the first frame update
    void Start()
    {
        Reset();
    }

    // Update is called once per frame
    void Update()
    {
        if (isshakeCamera)
        {
            if (shakeTime > 0)
            {
                shakeTime -= Time.deltaTime;
                if (shakeTime <= 0)
                {
                    Reset();
                    return;
                }
                frameTime += Time.deltaTime;

                if (frameTime > (1.0 / fps))
                {
                    frameTime = 0;
                    cam.rect = new Rect(shakeDelta * (-1 + 2 * Random.value), shakeDelta * (-1 + 2 * Random.value), cam.rect.width, cam.rect.height);
                }
            }
        }
  
    }

    public void Reset()
    {
        cam.rect = new Rect(0, 0, 1, 1);
        isshakeCamera = false;
        shakeTime = 0.2f;
        fps = 60;
        // Because this starts above 1/60, the first shaking frame moves the viewport at once.
        frameTime = 0.1f;
        shakeDelta = 0.01f;
    }
}
