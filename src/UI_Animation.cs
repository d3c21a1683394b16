/*
 * Steps spriteRenderer through textures on a coroutine, first after startDelay and then every
 * Delay seconds. AnimationType selects playing once, looping or bouncing, and PlayCount holds the
 * index of the next frame.
 */
using UnityEngine;
using System.Collections;

public class UI_Animation : MonoBehaviour {
	public int AnimationType = 0;
	public int TextureCount = 1;
	public int PlayCount = 0;
	public Sprite[] textures = new Sprite[1];
	public SpriteRenderer spriteRenderer;

	private bool bPingpong;

	public float Delay;
	public float startDelay;

	// Use this for initialization
	void Start () {
		StartCoroutine ("Animate");
	}
	
	IEnumerator Animate () {
		// 設定された移動への待つ。
		yield return new WaitForSeconds(startDelay);

		// Types other than 2, 3 and 4 show nothing, but the coroutine keeps waiting, so setting
		// AnimationType later starts the animation.
		while(true) {
			//アニメーションするのなら。
			switch(AnimationType) {
				case 2:		//Play
					AnimationPlay();
					break;
				case 3:		//Ping-Pong
					AnimationPingpong();
					break;
				case 4:		//Loop
					AnimationLoop();
					break;
			}

			yield return new WaitForSeconds(Delay);
		}
	}

	void AnimationPlay(){
		//はじめから終わる
		if(PlayCount < TextureCount) {
			spriteRenderer.sprite = textures[PlayCount++];
		}
	}

	void AnimationPingpong(){
		if(bPingpong) {
			spriteRenderer.sprite = textures[PlayCount--];
			if(PlayCount < 0) {
				// With three frames this shows 0, 1, 2, 1, 0, 1, 2, so the end frames are never
				// shown twice in a row; stepping by 2 skips the frame just shown.
				PlayCount += TextureCount > 1 ? 2 : 1;
				bPingpong = false;
			}
		} else {
			spriteRenderer.sprite = textures[PlayCount++];
			if(PlayCount == TextureCount) {
				PlayCount -= TextureCount > 1 ? 2 : 1;
				bPingpong = true;
			}
		}
	}

	void AnimationLoop(){
		//ずっと続ける
		if(PlayCount == TextureCount)
			PlayCount = 0;
		spriteRenderer.sprite = textures[PlayCount++];
	}
}// おわり
