/*
 * Pages through the tutorial images in BG with left and right buttons. Only the page at BGCnt is
 * shown, and each arrow is hidden at its end of the range.
 */
using UnityEngine;

public class NGUITutorial : MonoBehaviour 
{
    [SerializeField]
    private GameObject Tuto;
    [SerializeField]
    private GameObject[] BG;
    private int BGCnt = 0;
    [SerializeField]
    private GameObject RightBtn;
    [SerializeField]
    private GameObject LeftBtn;

    public void ArrowBtnPush(string name)
    {
        AudioController.Play("按键\r");        
        if (name == "RightBtn")
        {
            // With 3 pages, going right from 1 makes BGCnt 2, which equals BG.Length - 1 and hides
            // RightBtn; any step right re-enables LeftBtn.
            BGCnt++;
            if (BGCnt == BG.Length - 1)
            {
                RightBtn.SetActive(false);
            }
            if (!LeftBtn.activeSelf)
            {
                LeftBtn.SetActive(true);
            }
        }
        if (name == "LeftBtn")
        {
            BGCnt--;
            if (BGCnt == 0)
            {
                LeftBtn.SetActive(false);
            }
            if (!RightBtn.activeSelf)
            {
                RightBtn.SetActive(true);
            }
        }
        // Every page is hidden first, then only the current one is shown.
        for (int i = 0; i != BG.Length; i++)
        {
            BG[i].SetActive(false);
        }
        BG[BGCnt].SetActive(true);
    }
    public void Close()
    {
        AudioController.Play("按键\r");  
        Tuto.SetActive(false);
    }
}
