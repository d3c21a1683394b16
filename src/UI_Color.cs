/*
 * Tweens this object's material _Color toward TargetColor with iTween, once, looping or
 * ping-ponging according to ColorType, starting in Start. The colour read at Start is kept so
 * ReverseColorTo can tween back to it and Reset can snap back to it.
 */
using UnityEngine;

public class UI_Color : MonoBehaviour {
	public int ColorType = 0;                       // 色の変える種類
	public Color TargetColor = Color.white;	//変更する色
	public float ColorTime = 1.0f;					//変更してかける時間
	public iTween.EaseType ColorEaseType = iTween.EaseType.easeInSine;	//変更する際の実数値型
	public float ColorDelayTime = 0.0f;				//色を変える前に待つ時間。
	private Color StartColor = Color.white;			// 初期の色

	// Use this for initialization
	void Start () {
		// 今の色を読み込んで記録する。
		StartColor = GetComponent<Renderer>().material.GetColor ("_Color");
		// ColorType 0 and 1 start nothing, but the public methods can still be called directly.
		if (ColorType > 1)
			MoveColor ();
	}
	
	private void MoveColor() {
		switch(ColorType) {
			case 2:		//To
				ColorTo ();
				break;
			case 3:    //Ping-Pong
				ColorPingpong ();
				break;
			case 4:	//Loop
				ColorLoop ();
				break;
		}
	}

	public void ColorTo() {
		//そのままから変更する
		iTween.ColorTo(this.gameObject, iTween.Hash("color", TargetColor ,"time", ColorTime, "easetype", ColorEaseType, "delay", ColorDelayTime));
	}

	public void ColorPingpong() {
		//Pingpong
		iTween.ColorTo(this.gameObject, iTween.Hash("color", TargetColor ,"time", ColorTime, "easetype", ColorEaseType, "delay", ColorDelayTime, "looptype", iTween.LoopType.pingPong)); 
	}

	public void ColorLoop() {
		//Loop
		iTween.ColorTo(this.gameObject, iTween.Hash("color", TargetColor ,"time", ColorTime, "easetype", ColorEaseType, "delay", ColorDelayTime, "looptype", iTween.LoopType.loop));
	}

	public void ReverseColorTo() {
		//うまれた時の状態に変更する
		iTween.ColorTo(this.gameObject, iTween.Hash("color", StartColor ,"time", ColorTime, "easetype", ColorEaseType, "delay", ColorDelayTime));
	}

	/// <summary>
	/// Sets the colour at once without a tween and without stopping any tween already running.
	/// </summary>
	public void Reset() {
		GetComponent<Renderer>().material.color = StartColor;
	}
}// おわり
