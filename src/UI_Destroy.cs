using UnityEngine;

/// <summary>
/// Removes the whole object DelayTime seconds after it starts; 0 removes it at the end of the
/// frame.
/// </summary>
public class UI_Destroy : MonoBehaviour {
	public float DelayTime = 0.0f;					// 消すまで時間の間隔

	// Use this for initialization
	void Start () {
		Destroy (this.gameObject, DelayTime);
	}
}// おわり
