using UnityEngine;

/// <summary>
/// Treasure box that drops between 2 and 14 supplies at its own position when opened, and hides
/// itself after remailTime seconds if it is never opened.
/// </summary>
public class TrasureBox : MonoBehaviour {
	/// <summary>
	/// 補正用 自分
	/// </summary>
	Transform myTrans;
	/// <summary>
	/// データを消す時間のカウント用タイマー
	/// </summary>
	float time;     //消す時間
	/// <summary>
	/// データを消す為の時間
	/// </summary>
	public float remailTime = (60 * 3);

	// Use this for initialization
	void Start() {
		//キャッシュ
		myTrans = transform;
	}

	void OnEnable() {
		//起動された時にタイマーを初期化
		time = 0;

		// Drops the box to ground level with a bounce each time it is enabled, so a reused box
		// falls again from wherever it was placed.
		Vector3 position = this.transform.position;
		position.y = 0;
		iTween.MoveTo(this.gameObject, iTween.Hash("position", position, "time", 1, "easetype", iTween.EaseType.easeOutBounce));
	}

	/// <summary>
	/// 中のアイテム決める用
	/// </summary>
	/// <returns></returns>
	int GetItemKind() {
		// Kind 0 comes out one time in five; otherwise kinds 1 to 3 are equally likely, because
		// Random.Range with ints excludes the upper bound.
		int rand = Random.Range(0, 5);
		if (rand == 0) return 0;
		return Random.Range(1, 4);
	}

	/// <summary>
	/// 宝箱を開ける。
	/// </summary>
	void OpenBox() {
		//入っているアイテムの数を決める。
		int count = Random.Range(2, 15);
		// The box is hidden only after every item has been spawned from its position.
		for (int i = 0; i < count; i++) {
			//アイテムの種類を決める。
			int itemKind = GetItemKind();

			//アイテムを出現させる。
			ObjectInstance.instance.CreatSurviveItem(myTrans.position, itemKind);
		}
		this.gameObject.SetActive(false);
	}

	void FixedUpdate() {
		//時間を進める。
		time += Time.deltaTime;

		// プレイヤーがある程度近ずいていたなら。
		float playerPosX = ObjectInstance.instance.playerObject.transform.position.x;
		// Only the horizontal gap counts, so height difference never blocks opening.
		float def = Mathf.Abs(playerPosX - myTrans.position.x);
		// 宝箱を開けられる距離なら。
		if (def < 0.05f) {
			// Each physics step while in range hands this box to the player's button UI with mode
			// 0.
			ObjectInstance.instance.playerScr.SetButtonUI(0, this.transform);
		}

		// 時間がきているなら。
		if (time > remailTime) {
			// Hiding instead of destroying keeps the object for reuse; OnEnable resets the timer.
			this.gameObject.SetActive(false);
		}
	}
}// おわり
