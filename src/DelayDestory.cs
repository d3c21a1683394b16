/*
 * Removes its object delayTime seconds after it starts. By default the object is destroyed; when
 * isEnable is set, it is deactivated instead and rescheduled on each enable for reuse.
 */
using UnityEngine;

public class DelayDestory : MonoBehaviour
{
    public float delayTime = 1f;

    public bool isEnable;
    public bool isParticle = true;
    void Start()
    {
        if (isParticle)
        {
            // Raises every child particle's renderer to sorting order 25.
            ParticleSystem[] particle = this.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particle.Length; i++)
            {
                particle[i].GetComponent<Renderer>().sortingOrder = 25;
            }
        }
        Invoke("Destroy", delayTime);
    }
    private void OnEnable()
    {
        if (isEnable)
        {
            Invoke("Destroy", delayTime);
        }
    }
    /// <summary>
    /// Named so Invoke can find it by string. The call inside passes the object, so it resolves to
    /// Unity's Object.Destroy.
    /// </summary>
    void Destroy()
    {
        if (isEnable)
        {
            this.gameObject.SetActive(false);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
