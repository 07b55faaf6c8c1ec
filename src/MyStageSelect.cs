/*
 * Unlocks a stage button at startup from the saved clear count. The stage number comes from the
 * GameObject name after its first two characters, for example 12 from a name like xx12.
 */
using UnityEngine;

public class MyStageSelect : MonoBehaviour {
    
    int StageNo;    //ステージ番号
    UI2DSprite Stage;   //スプライト
    Color White = new Color(1f, 1f, 1f, 1f);    //色

    /// <summary>
    /// int.Parse throws if the rest of the name is not a number. With a saved count of 3, stages 1
    /// to 4 get their collider enabled and a white color, while a count of 0 leaves every button
    /// unchanged.
    /// </summary>
    void Awake() {
        //ステージ番号を取得
        StageNo = int.Parse(gameObject.name.Substring(2));
        //UI2Dの取得（高速化にキャッシュ化）
        Stage = gameObject.GetComponent<UI2DSprite>();

        //ステージ数を取得
        int ClearStageNo = PlayerPrefs.GetInt("ClearStageNo",0);

        //もしステージ数が0の時は何もしない
        if (ClearStageNo == 0)
            return;
        //ステージクリアしてれば選択状態にする
        if (ClearStageNo + 1 >= StageNo) {
            //ステージボタン用コライダーをオンにする
            Stage.collider2D.enabled = true;
            //色を変えてステージボタンを選択状態に変える
            Stage.color = White;
        }
    }

}
