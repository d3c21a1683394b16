/*
 * Applies one alpha to every SpriteRenderer under this object; the renderers are collected once in
 * Start.
 */
using UnityEngine;

public class ChildLerpColor : MonoBehaviour
{
    public Transform myTrans;
    SpriteRenderer[] sprites;
    void Start()
    {
        myTrans = this.gameObject.GetComponent<Transform>();
        sprites = this.gameObject.GetComponentsInChildren<SpriteRenderer>();
    }
    public void SetAlpha(float a)
    {
        for (int i = 0; i < sprites.Length; i++)
        {
            // The colour is forced to white, replacing any tint. Calling SetAlpha before Start has
            // run leaves sprites null.
            sprites[i].color = new Color(1, 1, 1, a);
        }
    }
}
