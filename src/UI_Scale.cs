using UnityEngine;

/// <summary>
/// Scale tween: 2 goes to the target, 3 ping-pongs and 4 loops; 0 and 1 keep the current scale.
/// </summary>
public class UI_Scale : MonoBehaviour {
	public int ScaleType = 0;		// 大きさの種類
	public Vector3 TargetScale  = Vector3.zero;	//大きさの目標
	private Vector3 StartScale = Vector3.one;	//初期大きさ
	public float ScaleTime;			//大きさ準備時間
	public iTween.EaseType ScaleEaseType  = iTween.EaseType.easeInSine;	//大きさの数値
	public float ScaleDelayTime= 0.0f;			//大きさ準備と動作時間

	// Use this for initialization
	void Start () {
		//最初の大きさ
		StartScale = this.transform.localScale;

		//大きさを変化させるのなら
		if (ScaleType > 1)
			MoveScale ();
	}

    /// <summary>
    /// Starts at once; the tween itself waits ScaleDelayTime.
    /// </summary>
    private void MoveScale() {
		switch(ScaleType) {
			case 2:		//To
				ScaleTo ();
				break;
			case 3:		//Ping-Pong
				ScalePingpong ();
				break;
			case 4:		//Loop
				ScaleLoop ();
				break;
		}
	}

	public void ScaleTo() {
		//そのままから、大きさを動かす
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale",TargetScale, "time", ScaleTime, "delay", ScaleDelayTime,  "easetype", ScaleEaseType));
	}

	public void ScalePingpong() {
		//ピンポン
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale",TargetScale, "time", ScaleTime, "delay", ScaleDelayTime, "easetype", ScaleEaseType, "looptype", iTween.LoopType.pingPong));
	}

	public void ScaleLoop() {
		//ループ
		iTween.ScaleTo(this.gameObject, iTween.Hash("scale", TargetScale, "time", ScaleTime, "delay", ScaleDelayTime, "easetype", ScaleEaseType, "looptype", iTween.LoopType.loop));
	}

	public void Reset(){
		//最初の大きさへ
		this.transform.localScale = StartScale;
	}
}
