/*
 * Rotates this object toward TargetRotation with iTween as soon as it starts, once, looping or
 * ping-ponging according to RotateType.
 */
using UnityEngine;

public class UI_Rotate : MonoBehaviour {
	/// <summary>
	/// Makes the tween use local rather than world rotation.
	/// </summary>
	public bool IsLocal = false;
	public int RotateType = 0;				// 傾きの種類
	public Vector3 TargetRotation = Vector3.zero;	// 目的地
	public float RotateTime = 1.0f;			//傾き度
	public iTween.EaseType RotateEaseType = iTween.EaseType.easeInSine;	//傾きの数値
	public float RotateDelayTime = 0.0f;	//傾き準備時間

	// Use this for initialization
	void Start () {
		// The numbering here differs from the other tween components: 0 is To, 1 is Loop and 2 is
		// Ping-Pong, so the default of 0 already rotates on start; other values start nothing.
		switch(RotateType) {
			case 0:         // To(目的地まで正しく行く)
				RotateTo ();		
				break;
			case 1:         // Loop
				RotateLoop ();		
				break;
			case 2:         // Ping-Pong
				RotatePingpong ();		
				break;
		}
	}

	public void RotateTo() {
		//そのままの位置から傾く
		iTween.RotateTo (this.gameObject, iTween.Hash("rotation",TargetRotation, "time", RotateTime, "easetype", RotateEaseType, "delay", RotateDelayTime, "islocal", IsLocal));
	}

	public void RotateLoop() {
		//ずっと傾く
		iTween.RotateTo (this.gameObject, iTween.Hash("rotation",TargetRotation, "time", RotateTime, "looptype", iTween.LoopType.loop, "easetype", RotateEaseType, "delay", RotateDelayTime, "islocal", IsLocal));
	}

	public void RotatePingpong() {
		//移動しながら傾く
		iTween.RotateTo (this.gameObject, iTween.Hash("rotation",TargetRotation, "time", RotateTime, "looptype", iTween.LoopType.pingPong, "easetype", RotateEaseType, "delay", RotateDelayTime, "islocal", IsLocal));
	}
}
