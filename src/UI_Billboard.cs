/*
 * Each frame turns this object so its forward is opposite the main camera's forward, which is
 * cached once in Awake.
 */
using UnityEngine;


public class UI_Billboard : MonoBehaviour {
	Transform Target;   // ターゲット変数
	Transform myTrans;

	private void Awake() {
		myTrans = this.transform;
		Target = Camera.main.transform;
	}

    void Update() {
		// カメラと向きを回転された。
		myTrans.forward = -Target.forward;
    }
} // おわり
