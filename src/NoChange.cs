/*
 * Shows the current stage number from an "st" scene name as digit sprites: one digit below 10,
 * otherwise tens and ones.
 */
using UnityEngine;

public class NoChange : MonoBehaviour {
	// 何面目かの表示
	[SerializeField]
	private UISprite[] Nums;
	
	private int NowStage;

	void Start () 
	{
		if(Application.loadedLevelName.Substring(0,2) == "st")
		{
			NowStage = int.Parse(Application.loadedLevelName.Substring(2));

			if(NowStage<10)
			{		
				Nums[0].spriteName = NowStage.ToString();
				Nums[1].gameObject.SetActive(false);
			}
			else
			{
				// For stage 12 the digits are "1" and "2"; only two digits are ever drawn.
				Nums[0].spriteName = ((NowStage/10)%10).ToString();
				Nums[1].spriteName = ((NowStage/1)%10).ToString();
			}
		}
	}
}
