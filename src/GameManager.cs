/*
 * Runs a room of props the player can toggle. Start binds a handler to each tappable object by
 * name, hides the second state of two-state props and stores the starting local positions of the
 * tank cover and pillow. The sink cap, toilet cover and bed sheets swap between two objects. The
 * tank cover and pillow compare their current position with the stored one to decide which way to
 * move. The sink keeps the tap and cap state in waterEarn, and WaterEarnCheck fades the cap sprite
 * from it. The toilet flush runs a scale pulse and a water fade at the same time.
 */
using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour
{
    [SerializeField]
    GimmicGroup gimmic_group;
    [SerializeField]
    StageGroup stage_group;

    [SerializeField]
    GameObject sink_tap;
    [SerializeField]
    GameObject[] sink_cap;
    [SerializeField]
    GameObject sink_water;
    [SerializeField]
    SpriteRenderer sink_cap_sprite;

    [SerializeField]
    GameObject toilet_code;
    [SerializeField]
    GameObject[] toilet_cover;
    [SerializeField]
    SpriteRenderer[] toilet_water;

    [SerializeField]
    GameObject tank_cover;
    Vector3 tank_coverpos;
    [SerializeField]
    SpriteRenderer[] bed_sheets;
    [SerializeField]
    GameObject bed_pillow;
    Vector3 bed_pillowpos;

    [SerializeField]
    GameObject hole;
    [SerializeField]
    GameObject hole_cover;

    // Use this for initialization
    void Start ()
    {
        // Even the empty handlers matter: GimmicEventBase.ButtonDown opens an object's zoom view
        // only when its DownEvent is not null.
        stage_group.GetGimmicEvent("Chair").DownEvent = ChairUp;
        stage_group.GetGimmicEvent("Table").DownEvent = TableUp;
        stage_group.GetGimmicEvent("Trush").DownEvent = TrushUp;
        stage_group.GetGimmicEvent("Sink").DownEvent = SinkUp;
        stage_group.GetGimmicEvent("Toilet").DownEvent = ToiletUp;
        stage_group.GetGimmicEvent("Tank").DownEvent = TankUp;
        stage_group.GetGimmicEvent("Pipe").DownEvent = PipeUp;
        stage_group.GetGimmicEvent("Window").DownEvent = WindowUp;
        stage_group.GetGimmicEvent("Bed_B").DownEvent = Bed_B_Up;
        stage_group.GetGimmicEvent("Bed_T").DownEvent = Bed_T_Up;
        stage_group.GetGimmicEvent("Pillow").DownEvent = PillowAction;

        stage_group.GetGimmicEvent("Hole").DownEvent = HoleUp;
        stage_group.GetGimmicEvent("Poster").DownEvent = PosterUp;

        gimmic_group.GetGimmicEvent("Chair2").DownEvent = Chair2Up;
        gimmic_group.GetGimmicEvent("TableCenter").DownEvent = TableCenterUp;
        gimmic_group.GetGimmicEvent("TableLeft").DownEvent = TableLeftUp;
        gimmic_group.GetGimmicEvent("TableRight").DownEvent = TableRightUp;
        gimmic_group.GetGimmicEvent("TableTop").DownEvent = TableTopUp;
        gimmic_group.GetGimmicEvent("Tap").DownEvent = TapAction;
        gimmic_group.GetGimmicEvent("Cap0").DownEvent = ShinkCapOff;
        gimmic_group.GetGimmicEvent("Cap1").DownEvent = ShinkCapOn;
        gimmic_group.GetGimmicEvent("Code").DownEvent = CodeAction;
        gimmic_group.GetGimmicEvent("Cover0").DownEvent = CoverOff;
        gimmic_group.GetGimmicEvent("Cover1").DownEvent = CoverOn;
        gimmic_group.GetGimmicEvent("TankCover").DownEvent = TankCoverAction;
        gimmic_group.GetGimmicEvent("Sheet0").DownEvent = BedSheetsOn;
        gimmic_group.GetGimmicEvent("Sheet1").DownEvent = BedSheetsOff;
        gimmic_group.GetGimmicEvent("HoleCover").DownEvent = HoleCoverTap;


        sink_cap[0].SetActive(false);
        sink_water.SetActive(false);
        toilet_cover[0].SetActive(false);
        // This stored position is the "at rest" mark; a direct equality test works because
        // resetting assigns this exact value back.
        tank_coverpos = tank_cover.transform.localPosition;
        
        bed_sheets[1].SetActive(false);
        bed_pillowpos = bed_pillow.transform.localPosition;
        hole.SetActive(false);
    }
    

    void HoleCoverTap()
    {
        hole_cover.SetActive(false);
        hole.SetActive(true);
    }
    void PillowAction()
    {
        // At rest the pillow lifts to local y 3.7; from any other position it returns to rest.
        if (bed_pillowpos == bed_pillow.transform.localPosition)
        {
            Vector3 vec = bed_pillow.transform.localPosition;
            vec.y = 3.7f;
            bed_pillow.transform.localPosition = vec;
        }
        else
        {
            bed_pillow.transform.localPosition = bed_pillowpos;
        }
    }
    void BedSheetsOn()
    {
        bed_sheets[0].SetActive(false);
        bed_sheets[1].SetActive(true);
    }
    void BedSheetsOff()
    {
        bed_sheets[0].SetActive(true);
        bed_sheets[1].SetActive(false);
    }

    void TankCoverAction()
    {
        // The cover lifts to y 1.58 with a 355 degree tilt, and a second tap restores position and
        // zero rotation.
        if (tank_coverpos == tank_cover.transform.localPosition)
        {
            Vector3 vec = tank_cover.transform.localPosition;
            vec.y = 1.58f;
            tank_cover.transform.localPosition = vec;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 355);
        }
        else
        {
            tank_cover.transform.localPosition = tank_coverpos;
            tank_cover.transform.localRotation = Quaternion.Euler(0, 0, 0);
            
        }
    }
    
    /// <summary>
    /// [0] is true while the tap runs and [1] is true while the cap is on; WaterEarnCheck reads
    /// both.
    /// </summary>
    bool[] waterEarn = new bool[2];
    /// <summary>
    /// Switches the water and records the state; every change reruns WaterEarnCheck.
    /// </summary>
    void TapAction()
    {
        if (sink_water.activeSelf)
        {
            sink_water.SetActive(false);
            waterEarn[0] = false;
            StartCoroutine(WaterEarnCheck());
        }
        else
        {
            sink_water.SetActive(true);
            waterEarn[0] = true;
            StartCoroutine(WaterEarnCheck());
        }
    }

    void ShinkCapOn()
    {
        sink_cap[0].SetActive(true);
        sink_cap[1].SetActive(false);
        waterEarn[1] = true;
        StartCoroutine(WaterEarnCheck());
    }
    void ShinkCapOff()
    {
        sink_cap[0].SetActive(false);
        sink_cap[1].SetActive(true);
        waterEarn[1] = false;
        StartCoroutine(WaterEarnCheck());
    }

    /// <summary>
    /// With both the tap on and the cap on, the cap sprite fades in over 1 second if it is fully
    /// clear. With the cap off, it fades out if it is fully opaque. Turning only the tap off while
    /// the cap stays on matches neither branch, so the sprite keeps its state. Colliders stay off
    /// during a fade so no new check can start. Lerp clamps the last step, so alpha ends at exactly
    /// 1 or 0 and the exact tests keep working.
    /// </summary>
    IEnumerator WaterEarnCheck()
    {
        if (waterEarn[0] && waterEarn[1])
        {
            if (sink_cap_sprite.color.a == 0)
            {
                sink_tap.collider2D.enabled = false;
                sink_cap[0].collider2D.enabled = false;
                sink_cap[1].collider2D.enabled = false;
                float starttime = Time.timeSinceLevelLoad;
                float diff = Time.timeSinceLevelLoad - starttime;
                float interval = 1.0f;
                while (diff <= interval)
                {
                    diff = Time.timeSinceLevelLoad - starttime;
                    float alpha = Mathf.Lerp(0.0f, 1.0f, diff / interval);
                    sink_cap_sprite.color = new Color(1, 1, 1, alpha);
                    yield return null;
                }
                sink_tap.collider2D.enabled = true;
                sink_cap[0].collider2D.enabled = true;
                sink_cap[1].collider2D.enabled = true;
            }
        }
        else if (!waterEarn[1])
        {
            if (sink_cap_sprite.color.a == 1)
            {
                sink_tap.collider2D.enabled = false;
                sink_cap[0].collider2D.enabled = false;
                sink_cap[1].collider2D.enabled = false;


                float starttime = Time.timeSinceLevelLoad;
                float diff = Time.timeSinceLevelLoad - starttime;
                float interval = 1.0f;
                while (diff <= interval)
                {
                    diff = Time.timeSinceLevelLoad - starttime;
                    float alpha = Mathf.Lerp(1f, 0, diff / interval);
                    sink_cap_sprite.color = new Color(1, 1, 1, alpha);
                    yield return null;
                }
                sink_tap.collider2D.enabled = true;
                sink_cap[0].collider2D.enabled = true;
                sink_cap[1].collider2D.enabled = true;
            }
        }
    }


    /// <summary>
    /// Both coroutines run together: the chain pulses while the water animates.
    /// </summary>
    void CodeAction()
    {
        StartCoroutine(ToiletCodeScale());
        StartCoroutine(ToiletWaterAnime());
    }
    /// <summary>
    /// Grows from scale 1.0 to 1.02 in 0.05 seconds, then shrinks back in the same time.
    /// </summary>
    IEnumerator ToiletCodeScale()
    {
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.05f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.0f, 1.02f, diff / interval);
            toilet_code.transform.localScale = new Vector3(value, value, 1);
            yield return null;
        }
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float value = Mathf.Lerp(1.02f, 1.0f, diff / interval);
            toilet_code.transform.localScale = new Vector3(value, value, 1);
            yield return null;
        }
    }

    /// <summary>
    /// The chain is untappable for the whole flush: about 0.5 seconds of fade-in of layer 1, a 0.5
    /// second hold, 1.5 seconds of fade-out of both layers, a 0.5 second pause and 1 second of
    /// fade-in of layer 0. Layer 1 stays clear at the end.
    /// </summary>
    IEnumerator ToiletWaterAnime()
    {
        toilet_code.collider2D.enabled = false;
        float starttime = Time.timeSinceLevelLoad;
        float diff = Time.timeSinceLevelLoad - starttime;
        float interval = 0.5f;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0, 1.0f, diff / interval);
            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        yield return new WaitForSeconds(interval);

        interval = 1.5f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(1, 0, diff / interval);
            toilet_water[0].color = new Color(1, 1, 1, alpha);
            toilet_water[1].color = new Color(1, 1, 1, alpha);
            yield return null;
        }

        yield return new WaitForSeconds(0.5f);

        interval = 1.0f;
        starttime = Time.timeSinceLevelLoad;
        diff = Time.timeSinceLevelLoad - starttime;
        while (diff <= interval)
        {
            diff = Time.timeSinceLevelLoad - starttime;
            float alpha = Mathf.Lerp(0f, 1.0f, diff / interval);
            toilet_water[0].color = new Color(1, 1, 1, alpha);
            yield return null;
        }
        yield return null;
        toilet_code.collider2D.enabled = true;
    }

    void CoverOn()
    {
        toilet_cover[0].SetActive(true);
        toilet_cover[1].SetActive(false);
    }
    void CoverOff()
    {
        toilet_cover[0].SetActive(false);
        toilet_cover[1].SetActive(true);
    }

    /// <summary>
    /// Only logs; it changes no state.
    /// </summary>
    public void ItemGet(GameObject obj)
    {
        Debug.Log("ItemGet");
    }

    void ChairUp()
    { 
    }
    void Chair2Up()
    {

    }
    void TableUp()
    { 
    }
    void TableCenterUp()
    {

    }
    void TableLeftUp()
    { 
    }
    void TableRightUp()
    {
    }
    void TableTopUp()
    {
    }

    void TrushUp()
    {
    }
    void SinkUp()
    {
    }
    void ToiletUp()
    {
    }
    void TankUp()
    {
    }
    void PipeUp()
    {
    }
    void WindowUp()
    {
    }
    void Bed_B_Up()
    {
    }
    void Bed_T_Up()
    {
    }
    void HoleUp() 
    {
    }
    void PosterUp()
    {
    }
}
