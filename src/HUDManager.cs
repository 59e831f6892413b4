/*
 * Drives the on-screen controls: it keeps the pick-up and interact buttons from showing together,
 * swaps the crouch button's sprite, and shows one notification at a time for four seconds.
 */
using UnityEngine;
using UnityEngine.UI;
 
public class HUDManager : MonoBehaviour
{
    [Space]
    [SerializeField]
    private Sprites sprites;

    public GameObject interactBtn;
    public GameObject pickUpBtn;
    public GameObject crouchBtn;
    public GameObject inventoryBtn;
    public GameObject pauseBtn;
    [SerializeField]
    private GameObject notifierText;
    private bool showNotificationText = true;

    [System.Serializable]
    private struct Sprites
    {
        public Sprite crouchImg;
        public Sprite standImg;
    };

    public void PickUpButtonStatus(bool status)
    {
        // Turning pick-up on hides interact first, so at most one of the two is active; turning it
        // off leaves interact as it was.
        if(interactBtn.activeSelf && status)
        {
            interactBtn.SetActive(false);
        }
        pickUpBtn.SetActive(status);
    }
 
    public void InteractButtonStatus(bool status)
    {
        if(pickUpBtn.activeSelf && status)
        {
            pickUpBtn.SetActive(false);
        }
        interactBtn.SetActive(status);
    }
 
    public void CrouchButtonStatus(bool status)
    {
        if(status){
             crouchBtn.GetComponent<Image>().sprite = sprites.standImg;  
        }
        else
        {
             crouchBtn.GetComponent<Image>().sprite = sprites.crouchImg; 
        }
    }
 
    public void ShowNotification(string msg = "")
    {
       // A message that arrives while another is showing is dropped, not queued; the flag reopens
       // only when HideNotification runs.
       if(!showNotificationText) return;

       showNotificationText = false;
       notifierText.GetComponent<Text>().text = msg;
       notifierText.gameObject.SetActive(true);
       // Invoke counts scaled time, so under the pause scale of 0.001 the text stays up far longer
       // than four real seconds.
       Invoke("HideNotification",4f);        
    }
 
    private void HideNotification()
    {
       showNotificationText = true;
       notifierText.gameObject.SetActive(false);
    }
    
   
    
}
