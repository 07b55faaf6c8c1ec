/*
 * Manages a gallery of three unlockable movie cards and their enlarged pictures. Progress lives in
 * PlayerPrefs: CardGetCnt counts unlocks and key CardN holds N once card N is unlocked. Start
 * restores unlocked cards and hides the object, Update opens a picture when a touch ends on it,
 * and CardGetAction unlocks the next card and shows its picture.
 */
using UnityEngine;

public class MoviePopUp : MonoBehaviour
{
	public GameObject MoviePopUpObj;
	#region ムービーUI
	public GameObject MovieAllCollider;
	public tk2dSprite[] CardSprite;
	private int CardGetCnt = 0;
	
	public GameObject PictureUpObj;
	public GameObject[] PictureObj;
	public GameObject PicturePopUpObj;
	#endregion
	
	public tk2dSprite MovieBtn;
	
	public Camera PictureCamera;
	public Camera PicturePopUpCamera;
	
	void Start()
	{
		CardGetCnt = PlayerPrefs.GetInt("CardGetCnt");
		
		// An absent key reads as 0, so locked cards keep their initial sprite and collider state.
		if(PlayerPrefs.GetInt("Card1") == 1)
		{
			CardSprite[0].collider.enabled = true; 
			CardSprite[0].SetSprite("movie_card_1");
		}
		if(PlayerPrefs.GetInt("Card2") == 2)
		{
			CardSprite[1].collider.enabled = true; 
			CardSprite[1].SetSprite("movie_card_2");
		}
		if(PlayerPrefs.GetInt("Card3") == 3)
		{
			CardSprite[2].collider.enabled = true; 
			CardSprite[2].SetSprite("movie_card_3");
		}
		
		// Hidden at the end of Start; Unity runs Start only once, so reopening the object does not
		// repeat this restore.
		gameObject.SetActive(false);
	}
	void Update()
	{
		if(Input.touchCount > 0)
		{
			// Acts only when the first touch lifts, raycasting from PictureCamera and matching the
			// hit object's name.
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Ray ray = PictureCamera.ScreenPointToRay ( Input.GetTouch(0).position);
               	RaycastHit hit;
				//画面タッチの場合
               	if (Physics.Raycast(ray, out hit, Mathf.Infinity)) 
               	{
					if(hit.transform.name == "picture_1")
					{
						PictureUp1On();
					}					
					if(hit.transform.name == "picture_2")
					{
						PictureUp2On();
					}					
					if(hit.transform.name == "picture_3")
					{
						PictureUp3On();
					}					
				}
			}
		}
	}
	#region ムービー画面のセレスト制御
	public void MoviePopUpOn()
	{
		MoviePopUpObj.SetActive(true);
	}
	public void MoviePopUpOff()
	{
		MoviePopUpObj.SetActive(false);
	}
	
	public void PicturePopUpOn()
	{
		PicturePopUpObj.SetActive(true);	
		MovieAllCollider.collider.enabled = true;
	}
	public void PicturePopUpOff()
	{
		PicturePopUpObj.SetActive(false);
		// Restores the picture colliders that PictureUp1On to PictureUp3On switch off while a
		// picture is shown.
		for(int i=0; i<PictureObj.Length; i++)
		{
			PictureObj[i].collider.enabled = true;
		}
	}
	public void PictureUpOff()
	{
		PictureUpObj.SetActive(false);
		MovieAllCollider.collider.enabled = false;
		for(int i=0; i<PictureObj.Length; i++)
		{
			PictureObj[i].SetActive(false);
		}
	}
	
	public void PictureUp1On()
	{
		PictureUpObj.SetActive(true);
		PictureObj[0].SetActive(true);
		// Stays off until PicturePopUpOff re-enables it.
		PictureObj[0].collider.enabled = false;
		PicturePopUpObj.SetActive(true);
	}
	public void PictureUp2On()
	{
		PictureUpObj.SetActive(true);
		PictureObj[1].SetActive(true);
		PictureObj[1].collider.enabled = false;
		PicturePopUpObj.SetActive(true);
	}
	public void PictureUp3On()
	{
		PictureUpObj.SetActive(true);
		PictureObj[2].SetActive(true);
		PictureObj[2].collider.enabled = false;
		PicturePopUpObj.SetActive(true);
	}
	
	public void CardGetAction()
	{
		// Example: saved count 2 becomes 3 and Card3 is set to 3. The check uses the cached count,
		// so once it passes 4 no further unlocks are written.
		if(CardGetCnt <= 4)
		{
			CardGetCnt = PlayerPrefs.GetInt("CardGetCnt");
			CardGetCnt += 1;
			PlayerPrefs.SetInt("CardGetCnt",CardGetCnt);
			PlayerPrefs.SetInt("Card"+ CardGetCnt,CardGetCnt);
		}
		// Checked from card 3 down, so the highest unlocked card is shown; once card 3 is unlocked
		// every call shows card 3.
		if(PlayerPrefs.GetInt("Card3") == 3)
		{
			CardSprite[2].collider.enabled = true; 
			CardSprite[2].SetSprite("movie_card_3");
			PictureUpObj.SetActive(true);
			PictureObj[2].SetActive(true);
			PicturePopUpObj.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Card2") == 2)
		{
			CardSprite[1].collider.enabled = true; 
			CardSprite[1].SetSprite("movie_card_2");
			PictureUpObj.SetActive(true);
			PictureObj[1].SetActive(true);
			PicturePopUpObj.SetActive(true);
		}
		else if(PlayerPrefs.GetInt("Card1") == 1)
		{
			CardSprite[0].collider.enabled = true; 
			CardSprite[0].SetSprite("movie_card_1");
			PictureUpObj.SetActive(true);
			PictureObj[0].SetActive(true);
			PicturePopUpObj.SetActive(true);
		}
	}
	
	#endregion
}
