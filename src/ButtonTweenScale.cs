/*
 * Plays a short press animation on a button. StarUp scales it from its starting scale to the
 * pressed scale and back, and ignores further calls until that ends. Init records the starting
 * scale only once, whichever of Awake or StarUp runs first.
 */
using UnityEngine;
using System.Collections;

/*! @class ButtonTweenScale
 *  @brief ボタンのタップ演出
 */
public class ButtonTweenScale : BaseObject {
	//開始時のスケール値
	Vector2 initscale;
	//初期化済みか
	bool isinit;
	//演出中か
	bool tweenstart;
	//押し込まれたときのスケール
	[SerializeField]
	Vector2 pressed = Vector2.one * 1.03f;
	//押し込まれていて明を繰り返す時間間隔
	[SerializeField]
	float interval = 0.1f;

	protected override void Awake () {
		Init();
	}

	void Init()
	{
		if (isinit)
		{
			return;
		}
		base.Awake();
		initscale = LocalScale;
		isinit = true;
	}

	//開始処理
	public void StarUp()
	{
		if (tweenstart)
		{
			return;
		}
		Init();
		tweenstart = true;
		StartCoroutine(ITween());
	}

	IEnumerator ITween()
	{
			float starttime = Time.timeSinceLevelLoad;
			float diff = Time.timeSinceLevelLoad - starttime;
			// Each leg lasts half of interval, so with the default 0.1 the scale reaches pressed
			// after 0.05 s and returns after another 0.05 s. Vector2.Lerp clamps its factor, so
			// the last frame of each leg lands exactly on the target. The pressed scale is an
			// absolute value, not a multiple of the starting scale.
			float half = interval/2;
			while (diff <= half) {
					//演出経過時間
					diff = Time.timeSinceLevelLoad - starttime;
					Vector2 scale = Vector2.Lerp(initscale,pressed,diff/half);
					LocalScale = scale;
					yield return null;
			}
			
			starttime = Time.timeSinceLevelLoad;
			diff = Time.timeSinceLevelLoad - starttime;
			while (diff <= half) {
					//演出経過時間
					diff = Time.timeSinceLevelLoad - starttime;
					Vector2 scale = Vector2.Lerp(pressed,initscale,diff/half);
					LocalScale = scale;
					yield return null;
			}

			tweenstart = false;
	}


}
