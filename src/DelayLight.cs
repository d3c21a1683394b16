/*
 * Sets the light's intensity to zero delay seconds after Start; it stays off afterwards.
 */
using UnityEngine;

public class DelayLight : MonoBehaviour
{
    public Light pointLight;
    public float delay;
    void Start()
    {
        Invoke("OffLight", delay);
    }
    void OffLight()
    {
        pointLight.intensity = 0;
    }
}
