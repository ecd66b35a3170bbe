/*
 * Lets the player wipe a dirty overlay with the mop. Pressing while the mop is the active item
 * starts rubbing. While the press is held, each frame the cursor moves uses up rubTime and fades
 * the sprite by it. At zero the glass collider is enabled, the active inventory cell extracts its
 * item, and this component turns itself off.
 */
using UnityEngine;

public class Door044Rub : MonoBehaviour
{
	/// <summary>
	/// The seconds of moving rub needed. It is also the sprite's alpha, so values above 1 stay
	/// opaque at first.
	/// </summary>
	public float rubTime = 1f;
	public RoomController controller;
	public PickedItem mop;
	public Collider glass;
	public TutorialStar starMop;
	public TutorialStar starGlass;
	
	private float timeToRepeat;
	
	private bool isUsed;
	private GameManager gameManager;
	private Vector3 mousePosition;
	private Vector3 prePos;
	
	private bool isActive;
	
	void Start()
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		mop.OnSelect += () => {
			// Selecting the mop shows a scrub hint over a one-unit square centred on this object.
			TutorialManager.Instance.Scrub(new Vector2(transform.position.x - 0.5f, transform.position.y - 0.5f), 
			                               new Vector2(transform.position.x + 0.5f, transform.position.y + 0.5f), 
			                               0.5f);
		};
	}
	
	public void OnDown(){
		if (gameManager.GetDoorState() == 0) {
			PickedItem item = gameManager.GetInventoryController().GetActiveItem();
			if(item != null && item.Equals(mop)){
				isUsed = true;
			} 
		}
		
	}
	
	public void OnRelease(){
		isUsed = false;
	}
	
	void Update () {
		if (gameManager.GetActiveRoomId().Equals(controller.roomID)) {
			if (!isActive) {
				isActive = true;
				starMop.Show();
				mop.OnPickup += () => {
					starMop.Complete();
				};
				
				starGlass.Show();
			}
		}
		
		if(isUsed && rubTime > 0){
			mousePosition = Input.mousePosition;
			mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);	
			if(mousePosition != prePos){
				prePos = mousePosition;
				rubTime -= Time.deltaTime;
				// timeToRepeat starts at 0, so the first sound plays on the second moving frame
				// and then at most every 0.4 s.
				if(timeToRepeat < 0f){
					timeToRepeat = 0.4f;
					AudioSource.PlayClipAtPoint(gameManager.sndCleaning, Camera.main.transform.position);
				}
				timeToRepeat -= Time.deltaTime;								
				gameObject.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, rubTime);				
				
				if(rubTime <= 0f){	
					OnRelease();
					glass.enabled = true;
					
					starGlass.Complete();
					
					TutorialManager.Instance.Reset();
					gameManager.GetInventoryController().GetActiveCell().ExtractItem(true);
					GetComponent<Collider>().enabled = false;
					this.enabled = false;
				}
			}
		}	
	}
}
