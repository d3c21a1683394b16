/*
 * Fades sprite from its colour at Start to TargetColor over ColorTime seconds after waiting
 * DelayTime, recomputing the colour each frame from the elapsed time.
 */
using UnityEngine;

public class UI_SpriteColor : MonoBehaviour {
	public SpriteRenderer sprite = null;
	private Color StartColor = Color.white;	// 初期の色
	public Color TargetColor = Color.white;	// 設定された色
	public float ColorTime = 1.0f;				// 動く時間
	public float DelayTime = 0f;				// カラー変化の待ち時間
	private float playTime = 0f;

	// Use this for initialization
	void Start () {
		StartColor = sprite.color;
    }

	void Update() {
		playTime += Time.deltaTime;
		if(playTime >= DelayTime) {
			// DelayTime 1, ColorTime 2 and playTime 2 give t = 0.5; Color.Lerp clamps t, so the
			// colour then holds at TargetColor.
			Color newColor = Color.Lerp (StartColor, TargetColor, (playTime - DelayTime) / ColorTime);
			sprite.color = newColor;
		}
	}
}// おわり
