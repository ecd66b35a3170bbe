/*
 * Checks lever pulls against a target sequence. Each value is appended and compared as a prefix,
 * and a wrong or overlong input resets it with a buzz. An exact match runs a chain of glass and
 * door tweens that ends by opening the door and saving progress. After each pull the tutorial
 * animator is set to the next expected value.
 */
using UnityEngine;

public class Door044LeverController : MonoBehaviour {

	public string validValue;
	public RoomController controller;
	public bool isOpen=false;
	public Collider[] levers;

	public GameObject glass;
	public GameObject muddyGlass;
	public GameObject leftDoor;
	public GameObject rightDoor;

	private string currentValue;
	private GameManager gameManager;
	
	private bool isActive;
	
	void Update()
	{
		if (gameManager.GetActiveRoomId().Equals(controller.roomID)) {
			if (!isActive) {
				isActive = true;
				for (int i=0; i<levers.Length; i++) {
					levers[i].GetComponent<Door044Lever>().star.Show();
				}
			}
		}
	}

	void Start () {
		currentValue = string.Empty;
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
	}
	
	public void PutValue(string value){
		currentValue += value;
		if(currentValue.Length > validValue.Length){
			currentValue = string.Empty;
			AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
			controller.tutorialAnimator.SetInteger("State", 1);
		} else {
			// For example, with validValue "213", pulls 2 then 1 give "21", a valid prefix. A
			// further 2 gives "212", which fails the prefix test and resets.
			if(!validValue.Substring(0, currentValue.Length).Equals(currentValue)){
				currentValue = string.Empty;
				AudioSource.PlayClipAtPoint(gameManager.sndDz, Camera.main.transform.position);
				controller.tutorialAnimator.SetInteger("State", 1);
			} else {
				if(validValue.Equals(currentValue)){	
					controller.tutorialAnimator.SetInteger("State", 0);
					AudioSource.PlayClipAtPoint(gameManager.sndMagic, Camera.main.transform.position);
					LeanTween.moveLocal(glass, new Vector2(0f, 0.82f), 0.55f).setOnComplete(() => {
						isOpen = true;
						
						foreach (Collider lever in levers) {
							lever.enabled = false;
						}
						
						muddyGlass.GetComponent<Collider>().enabled = false;
						if (glass.GetComponent<Collider>() != null) {
							glass.GetComponent<Collider>().enabled = false;
						}
						LeanTween.alpha(muddyGlass, 0f, 0.5f);
						LeanTween.alpha(glass, 0f, 0.5f).setOnComplete(() => {
							LeanTween.moveLocalX(leftDoor, -2.5f, 0.5f);
							LeanTween.moveLocalX(rightDoor, 2.5f, 0.5f).setOnComplete(() => {
								OpenThisDoor();
							});
						});
					});			
				} 
			}
		}
		
		if (currentValue.Length < validValue.Length) {
			// validValue must contain only digit characters for int.Parse. After a reset
			// currentValue is empty, so this replaces the State set above with the first expected
			// digit.
			controller.tutorialAnimator.SetInteger("State", int.Parse(validValue.Substring(currentValue.Length, 1)));
		}
	}
	
	private void OpenThisDoor() 
	{
		controller.OpenDoor();
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 45) {
			PlayerPrefs.SetInt("LastOpenedRoomID", 45);
		}
		PlayerPrefs.SetInt("Room045State", 1);
		PlayerPrefs.Save();
		
		this.enabled = false;
	}
}
