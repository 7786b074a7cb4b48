using UnityEngine;

/// <summary>
/// Shakes the main camera around its rest position. A duration of 0 or less ends any shake at once
/// and puts the camera back at rest.
/// </summary>
public class ShakeCamera : MonoBehaviour
{
    private Vector3 restPosition;
    private float shakeAmount;
    private float timeLeft;
    private bool isShaking;

    public void Shake(float amount, float duration)
    {
        if (!isShaking)
        {
            restPosition = Camera.main.transform.position;
        }

        shakeAmount = amount;
        timeLeft = duration;
        isShaking = duration > 0;

        if (!isShaking)
        {
            Camera.main.transform.position = restPosition;
        }
    }

    void Update()
    {
        if (isShaking)
        {
            // Scaled time, so a paused game does not shake.
            timeLeft -= Time.deltaTime;
            if (timeLeft <= 0)
            {
                isShaking = false;
                Camera.main.transform.position = restPosition;
            }
            else
            {
                Camera.main.transform.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
            }
        }
    }
}
