/*
 * Draws number as a row of digit sprites, one child SpriteRenderer per digit, resizing the row
 * each frame to match the digit count and laying it out by Align. Every digit gets a scale punch
 * when the value changes. If colorDestroyTime is set, the object fades out and then destroys
 * itself. zarisoo sets a minimum digit count, filled on the left with sprite 0.
 */
using UnityEngine;

public class UI_Number : MonoBehaviour {
	public int zarisoo = 0;
	public int number = 0;		//表示する数値
	private int preNumber = 0;
	/// <summary>
	/// Indexed by digit value, so it needs ten entries for 0 to 9.
	/// </summary>
	public Sprite[] sprites = new Sprite[10];
	public float colorDestroyTime = 0f;	//色が消える時間
	public int Align = 1;
	public float DigitSpace = 0;
	public float size = 1.0f;
	public float shakeSize = 1.5f;
	public Color baseColor = Color.white;
	public bool popAni = true;
	private SpriteRenderer[] DigitPlane;
	public Material material;
	public Transform frontIcon;

	private bool isDestroy = false;
	private float destroyTime = 0;

	// Use this for initialization
	void Awake(){
		// One digit exists from the start, parked at x -1000 until the first Update places it.
		DigitPlane = new SpriteRenderer[1];

		GameObject Digit = new GameObject("Number");
		SpriteRenderer sr = Digit.AddComponent<SpriteRenderer>();
		sr.material = material;
		DigitPlane[0] = sr;
		DigitPlane [0].transform.parent = this.transform;
		DigitPlane [0].transform.position = new Vector3(-1000, 0, 0);
		DigitPlane [0].transform.localScale = new Vector3 (size, size, 1);
		DigitPlane[0].gameObject.layer = this.gameObject.layer;
		DigitPlane [0].sortingOrder = 30;
		DigitPlane[0].color = baseColor;

		//テキストが消える時間？
		if(colorDestroyTime > 0) {
			isDestroy = true;
			destroyTime = colorDestroyTime;
		}

		Vector3 iPos = this.transform.position;
		iPos.y = iPos.y + 0.2f;
		// The whole number drifts up by 0.2 over one second as it appears.
		iTween.MoveTo (this.gameObject, iPos, 1.0f);
	}

	void Update(){
		//Digitの数を調整する。
		int length = DigitPlane.Length;
		// Example: number 42 with zarisoo 4 needs four digits, shown as 0042.
		int digitCount = number.ToString ().Length;
		if (this.zarisoo > digitCount)
			digitCount = this.zarisoo;

		if(length != digitCount) {
			int lengthDiff =  digitCount - length;
			//数が新しく生まれる場合
			if( lengthDiff > 0) {
				// Going from two digits to four adds renderers at indices 2 and 3; going from four
				// to one destroys those at indices 1 to 3 before the array shrinks.
				System.Array.Resize(ref DigitPlane, length + lengthDiff);
				for(int i = length; i < length + lengthDiff; i++) {
					GameObject Digit = new GameObject("Number");
					SpriteRenderer sr = Digit.AddComponent<SpriteRenderer>();
					sr.material = material;
					DigitPlane[i] = sr;
					DigitPlane [i].transform.parent = this.transform;
					DigitPlane [i].transform.position = new Vector3(-1000, 0, 0);
					DigitPlane [i].transform.localScale = new Vector3 (size, size, 1);
					DigitPlane[i].gameObject.layer = this.gameObject.layer;
					DigitPlane[i].color = baseColor;
					DigitPlane [i].sortingOrder = 30;
				}
			}
			//数が減る場合
			else if (lengthDiff < 0) {
				for(int i = length + lengthDiff; i < length; i++) {
					Destroy(DigitPlane[i].gameObject);
				}

				System.Array.Resize(ref DigitPlane, length + lengthDiff);
			}

			length = DigitPlane.Length;
		}

		// Align values other than 0, 1 and 2 leave the digits where they were.
		switch (Align) {
			case 0:
				AlignLeft (length);
				break;
			case 1:
				AlignCenter (length);
				break;
			case 2:
				AlignRight (length);
				break;
		}

		//数値が上がる時の処理
		if (preNumber != number) {
			for (int i = 0; i < length; i++) {
				if (popAni) {
					//ちょっと大きくなる。
					iTween.PunchScale (DigitPlane [i].gameObject, iTween.Hash ("amount", new Vector3 (shakeSize, shakeSize, shakeSize), "time", 0.25f));
				}
			}
		}
		// Updated after the check so the punch plays once per change rather than every frame.
		preNumber = number;

		if(isDestroy) {
			//数値をフェードアウトする。
			destroyTime -= Time.deltaTime;
			// The alpha follows the time left, from 1 down to 0 when the object is removed.
			float fadeTime =  destroyTime / colorDestroyTime;
			for(int i = 0; i < DigitPlane.Length; i++) {
				Color newColor = DigitPlane[i].color;
				newColor.a = fadeTime;
				DigitPlane[i].color = newColor;
			}
			if(destroyTime <= 0f) {
				Destroy(this.gameObject);
			}
		}
	}

	void AlignLeft(int count) {
		int i = 0;
		int zarisooCount = 0;
		// Leading zeros fill the first zarisoo minus text-length slots; zarisooCount then shifts
		// the index into the text so that slot i reads character i - zarisooCount.
		for(; i < zarisoo - number.ToString().Length; i++) {
			int digit = 0;
			++zarisooCount;
			DigitPlane[i].transform.localPosition = new Vector3(DigitSpace * i, 0, 0);
			DigitPlane[i].sprite = sprites[digit];
		}

		for(; i < count; i++) {
			int digit = int.Parse(number.ToString ().Substring (i - zarisooCount, 1));
			DigitPlane[i].transform.localPosition = new Vector3(DigitSpace * i, 0, 0);
			DigitPlane[i].sprite = sprites[digit];
		}
	    
		if(frontIcon != null) {
			// The icon sits half a spacing past the last digit: three digits with DigitSpace 1 put
			// it at x 3.5.
			frontIcon.position = this.transform.position + new Vector3(DigitSpace * i + DigitSpace * 0.5f, 0, 0);
		}
	}

	void AlignCenter(int count) {
		int i = 0;
		int zarisooCount = 0;
		for(; i < zarisoo - number.ToString().Length; i++) {
			int digit = 0;
			++zarisooCount;
			// Centred on this object: three digits with DigitSpace 1 sit at -1, 0 and 1.
			DigitPlane[i].transform.localPosition = new Vector3((-(count - 1) / 2f) * DigitSpace + DigitSpace * i, 0, 0);
			DigitPlane[i].sprite = sprites[digit];
		}

		for(; i < count; i++) {
			int digit = int.Parse(number.ToString ().Substring (i - zarisooCount, 1));
			DigitPlane[i].transform.localPosition = new Vector3((-(count - 1) / 2f) * DigitSpace + DigitSpace * i, 0, 0);
			DigitPlane[i].sprite = sprites[digit];
		}
	}

	void AlignRight(int count) {
		if(frontIcon != null) {
			// Right alignment puts the last digit at the origin, so the icon goes 1.5 spacings
			// left of the first digit: three digits with DigitSpace 1 put it at x -3.5.
			frontIcon.position = this.transform.position + new Vector3(-DigitSpace * (count - 1) - DigitSpace * 1.5f, 0, 0);
		}

		int i = 0;
		int zarisooCount = 0;
		for(; i < zarisoo - number.ToString().Length; i++) {
			int digit = 0;
			++zarisooCount;
			DigitPlane[i].transform.localPosition = new Vector3(-DigitSpace * (count - 1) + DigitSpace * i, 0, 0);
			DigitPlane[i].sprite = sprites[digit];
		}

		for(; i < count; i++) {
			int digit = int.Parse(number.ToString ().Substring (i - zarisooCount, 1));
			DigitPlane[i].transform.localPosition = new Vector3(-DigitSpace * (count - 1) + DigitSpace * i, 0, 0);
			DigitPlane[i].sprite = sprites[digit];
		}
	}
}
