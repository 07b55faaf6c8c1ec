/*
 * Shows and hides the in-game menu together with its blocking collider and, when ads are enabled,
 * the rectangle ad; NGUIManager.MenuDisp and MenuUnDisp call it.
 */
using UnityEngine;

public class NGUI_Info : MonoBehaviour 
{
    [SerializeField]
    private GameObject Menu;
    private GameObject MenuCollider;
    private string adEnable = string.Empty;
    
    void Awake()
    {
        MenuCollider = GameObject.FindGameObjectWithTag("MenuCollider");
        MenuCollider.SetActive(false);
        // This reads the same preference and default as NGUIManager, so both make the same ad
        // decision.
        adEnable = PlayerPrefs.GetString("adEnable", "adon");
    }

    //メニュー表示
    public void MenuDisp()
    {
        Menu.SetActive(true);
        MenuCollider.SetActive(true);
        if (Singleton<AdManager>.Instance != null && adEnable == "adon" )
        {
            Singleton<AdManager>.Instance.RectangleShow("菜单\r\r");
        }
    }
    public void MenuUnDisp()
    {
        Menu.SetActive(false);
        MenuCollider.SetActive(false);
        if (Singleton<AdManager>.Instance != null && adEnable == "adon" )
        {
            Singleton<AdManager>.Instance.RectangleHide("菜单\r\r");
        }
    }
}
