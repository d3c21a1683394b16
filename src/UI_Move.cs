/*
 * Moves this object with iTween in Start: once, from a point, looping or ping-ponging, according
 * to MoveType. The starting world position is kept so ReverseMoveTo can tween back to it and Reset
 * can snap back to it.
 */
using UnityEngine;

public class UI_Move : MonoBehaviour {
	public int MoveType = 0;                       // 動きの種類
	public Vector3 TargetPosition = Vector3.zero;	//動く先
	private Vector3 StartPosition = Vector3.zero;	//初期位置
	public float MoveTime = 1.0f;					//動く時間
	public iTween.EaseType MoveEaseType = iTween.EaseType.easeInSine;	//移動する際の数値
	public float MoveDelayTime = 0.0f;				//動く前待つ時間
	public bool IsLocal = false;					//localで動くの？
	public bool IsEffect = false;

	// Use this for initialization
	void Start () {
		//エフェクトかどうか
		StartPosition = this.transform.position;
		// With IsEffect, the target is an offset from the start: a start of (2, 0, 0) and a target
		// of (0, 1, 0) give (2, 1, 0).
		if (IsEffect)
			TargetPosition += StartPosition;

		MovePosition ();
	}

	/// <summary>
	/// Only MoveType values 2 to 5 start a tween; 0 and 1 leave the object still.
	/// </summary>
	void MovePosition(){
		switch(MoveType) {
			case 2:		//To
				MoveTo ();
				break;
			case 3:		//Ping-Pong
				MovePingPong ();
				break;
			case 4:		//Loop
				MoveLoop ();
				break;
			case 5:
				MoveFrom ();
				break;
		}
	}

	/// <summary>
	/// The object jumps to TargetPosition and tweens back to where it stands now.
	/// </summary>
	public void MoveFrom(){
		//うまれた時からいぜんの値に来る
		iTween.MoveFrom (this.gameObject, iTween.Hash("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType));
	}

	public void MoveTo(){
		//そのままから移動する
		iTween.MoveTo (this.gameObject, iTween.Hash("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType));
	}

	public void ReverseMoveTo(){
		//うまれた時の状態に移動する
		iTween.MoveTo (this.gameObject, iTween.Hash("position", StartPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType));
	}

	public void MovePingPong(){
		//Pingpong
		iTween.MoveTo (this.gameObject, iTween.Hash("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType, "looptype", iTween.LoopType.pingPong)); 
	}

	public void MoveLoop(){
		//loop
		iTween.MoveTo(this.gameObject, iTween.Hash("position", TargetPosition, "time", MoveTime, "islocal", IsLocal, "delay", MoveDelayTime, "easetype", MoveEaseType, "looptype", iTween.LoopType.loop));
	}

	/// <summary>
	/// Sets the world position even when IsLocal is true, because StartPosition was read as a world
	/// position.
	/// </summary>
	public void Reset(){
		//初期位置
		this.transform.position = StartPosition;
	}
}// おわり
