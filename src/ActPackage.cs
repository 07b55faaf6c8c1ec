/*
 * Shows and hides an ad panel. Awake loads the stored rate, package and enable flag from
 * PlayerPrefs and attaches an InstallCheckPlugin. EnableDisplay answers from that flag, and
 * Display and Close toggle the frame together with the optional web view.
 */
using UnityEngine;
public class ActPackage : MonoBehaviour
{
    public GameObject frame;
    public ActWebView actwebview;
    public bool ViewStat
    {
        get
        {
            return this.view_stat;
        }
    }
    private void Awake()
    {
        this.rate = PlayerPrefs.GetInt("actadRate");
        this.installed = PlayerPrefs.GetString("actadPackage");
        // When the key was never stored, the default "adoff" makes EnableDisplay return false.
        this.adenable = PlayerPrefs.GetString("adEnable", "adoff");
        this.ic = gameObject.AddComponent<InstallCheckPlugin>();
    }
    private void Start()
    {
    }
    public bool EnableDisplay()
    {
        return this.adenable == "adon";
    }
    public void Display()
    {
        // Counterpart of Close: shows the frame (and the web view when set) and records it as seen.
        this.frame.SetActive(true);
        if (this.actwebview != null)
        {
            this.actwebview.visible = true;
        }
        // ViewStat reads this flag, and Close does not reset it, so it stays true once the panel
        // has been displayed.
        this.view_stat = true;
    }
    public void Close()
    {
        AudioController.Play("按键\r");
        Debug.Log("ActAd:  Close start!!!!!!!");
        if (this.actwebview != null)
        {
            this.actwebview.visible = false;
        }
        this.frame.SetActive(false);
    }
    private bool view_stat;
    private float delay_time;
    private bool autoshow;
    private int rate;
    private string installed;
    private string adenable;
    private InstallCheckPlugin ic;
}
