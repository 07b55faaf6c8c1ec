/*
 * Holds the tk2d sprites and per-light flags for the title light effects, and on Start calls the
 * three light methods in order.
 */
using UnityEngine;

public class TitleEfect : MonoBehaviour {

    //ボスライト
    public tk2dSprite[] ManSprite;
    //一つ一つのライトが点灯状態にあるかを示す。
    public bool[] EffectFlg;



	void Start () {
        //eSRのライト点灯演出
        ManEffect1();
        //ボスのライト点灯演出
        ManEffect2();
        //観客のライト点灯演出
        ManEffect3();
   }

    //eSRのライト点灯演出
	void ManEffect1()
	{

    }

    //ボスのライト点灯演出
    void ManEffect2()
    {

    }
    //観客のライト点灯演出
    void ManEffect3()
    {

    }
}
