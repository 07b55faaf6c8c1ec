/*
 * Turns left-button presses over 2D colliders into gimmick button presses once input is enabled.
 * Update does nothing until InitEnd is called; NGUI_Cutin calls it when the stage intro ends.
 * After that, each frame converts the mouse position to world space through the camera named "View
 * Camera". A press that lands on a collider in taplayers is forwarded to the GimmicEventBase on
 * that object.
 */
using UnityEngine;
public class InputEventTrigger : MonoBehaviour
{
    public LayerMask taplayers;
    private Camera viewcamera;

    private bool init;

    void Awake()
    {
        // GameObject.Find returns null when no object has that name, and then GetComponent throws,
        // so the camera must exist when this object awakes.
        viewcamera = GameObject.Find("View Camera").GetComponent<Camera>();
    }
    public void InitEnd()
    {
        init = true;
    }
	void Update ()
    {
        if (init)
        {
            UpdateButton();
        }
	}

    void UpdateButton()
    {
        MouseTap();
    }

    void MouseTap()
    {
        // Input.mousePosition has a z of 0, so only an orthographic camera gives the correct x and
        // y here; the 2D queries below ignore z.
        Vector3 touchPos = viewcamera.ScreenToWorldPoint(Input.mousePosition);
        // A collider on any layer at this point gates the layer-filtered check below.
        Collider2D col = Physics2D.OverlapPoint(touchPos);
        if (col != null)
        {
            // The ray has no length, so only a collider in taplayers that contains the point is hit.
            RaycastHit2D hit = Physics2D.Raycast(touchPos, -Vector2.up, 0f, taplayers);
            {
                if (hit)
                {
                    // Only the left button is read, and the states are tested as down, then held,
                    // then up, so a frame with a fresh press counts only as ButtonDown.
                    if (Input.GetMouseButtonDown(0))
                    {
                            ButtonDown(hit.transform);
                    }
                    else if (Input.GetMouseButton(0))
                    {
                            ButtonMove(hit.transform);
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                            ButtonUp(hit.transform);
                    }
                }
            }
        }
    }

    void DeviceTap()
    {
        int count = Input.touches.Length;
        if (Input.touches.Length == 0)
        {
            return;
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                Touch touch = Input.GetTouch(i);
                Vector3 touchPos = viewcamera.ScreenToWorldPoint(touch.position);
                Collider2D col = Physics2D.OverlapPoint(touchPos);
                if (col != null)
                {
                    RaycastHit2D hit = Physics2D.Raycast(touchPos, -Vector2.up, 0f, taplayers);
                    {
                        if (hit)
                        {
                            if (touch.phase == TouchPhase.Began)
                            {
                                ButtonDown(hit.transform);
                            }
                            else if (touch.phase == TouchPhase.Moved)
                            {
                                ButtonMove(hit.transform);
                            }
                            else if (touch.phase == TouchPhase.Ended)
                            {
                                ButtonUp(hit.transform);
                            }
                        }
                    }
                }
            }
        }
    }

    void ButtonDown(Transform other)
    {
        // Objects without a GimmicEventBase are ignored.
        if (other.gameObject.GetComponent<GimmicEventBase>())
        {
            other.gameObject.GetComponent<GimmicEventBase>().ButtonDown();
        }
    }
    void ButtonUp(Transform other)
    {
    }
    void ButtonMove(Transform other)
    {
    }

}
