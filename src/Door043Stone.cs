/*
 * Drives a three-stage throw. The stone can be dragged while the gauge is idle, and releasing it
 * starts the power gauge. The next press freezes the gauge and launches the stone on a ballistic
 * arc. Each frame the arc's horizontal travel is mapped to depth and a shrinking scale, and the
 * stone is tested against every target. A hit or a miss ends the shot through Hit. Hit either
 * resets the stone and gauge after a second or, once the first five targets are crushed, opens the
 * door and saves progress.
 */
using UnityEngine;

public class Door043Stone : tk2dUIBaseItemControl
{	
	public tk2dUIManager uiManager;
	public RoomController controller;
	public Door043Power powerController;
	public GameObject powerLine;
	public GameObject switchLevelRegion;
	public Transform[] targetsPosition;
	public TutorialStar star;
	
	private Vector3 startPos;

	private bool isShot = false;
	private float speed;
	private float time = 0f;
	/// <summary>
	/// The launch angle in radians, used through Sin and Cos in Update.
	/// </summary>
	private float angle = 1.2217305f;
	private float g = 9.81f;
	
	private float deltaY; //высота
	private float posX; //смещение
	private float height; //высота от пола, когда запущен камень
	
	private Vector3 positionScale;
	
	private bool isBtnActive;
	private GameManager gameManager;
	
	private bool isActive;
	
	void Start()
	{
		gameManager = GameManager.Instance;
		
		startPos = transform.localPosition;
		positionScale = new Vector3(1f, 1f, 1f);
	}
	
	void OnEnable()
	{
		if (uiItem)
		{
			uiItem.OnDown += ButtonDown;
			uiItem.OnRelease += ButtonRelease;
		}
	}
		
	void OnDisable()
	{
		if (uiItem)
		{
			uiItem.OnDown -= ButtonDown;
			uiItem.OnRelease -= ButtonRelease;
		}
		
		if (isBtnActive)
		{
			if (tk2dUIManager.Instance__NoCreate != null) {
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			}
			isBtnActive = false;
		}
	}
	
	private Vector3 offset = Vector3.zero;
	
	private void UpdateBtnPosition()
	{
		Vector3 pos = CalculateNewPos();
		pos.z = transform.position.z;
		transform.position = pos;
	}
	
	private Vector3 CalculateNewPos()
	{
		Vector2 touchPos = uiItem.Touch.position;
		
		Camera cam = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
		Vector3 screenPos = new Vector3(touchPos.x, touchPos.y, transform.position.z - cam.transform.position.z);
		Vector3 pos = cam.ScreenToWorldPoint(screenPos);
		
		pos.z = transform.position.z;
		pos += offset;
		
		return pos;
	}
	
	public void ButtonDown()
	{
		// MovePowerPitch sets isMoved on release and ResetStone clears it, so the flag chooses
		// between dragging and firing.
		if (powerController.isMoved == false) {
			if (!isBtnActive) {
				tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
			}
			
			star.Complete();
			
			isBtnActive = true;
			offset = Vector3.zero;
			
			Vector3 pos = CalculateNewPos();
			offset = (transform.position - pos);
			
			AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
		} else {
			// The launch height comes from the stone's current local y, so where it was dragged
			// sets the starting height.
			height = transform.localPosition.y;
			GetComponent<Collider>().enabled = false;
			// Power() stops the gauge and returns its y-scale, and the speed is ten times that.
			// For example, a scale of 0.5 gives a speed of 5.
			speed = powerController.Power() * 10f;
			isShot = true;
		}
	}
	
	public void ButtonRelease()
	{	
		if (isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		
		isBtnActive = false;
		AudioSource.PlayClipAtPoint(gameManager.sndClick, Camera.main.transform.position);
		
		// A release before the gauge is running starts its oscillation, whatever spot the stone
		// was dropped on.
		if (powerController.isMoved == false) {
			powerController.MovePowerPitch();
		} 
	}
	
	void Update() 
	{
		if (gameManager.GetActiveRoomId().Equals(controller.roomID)) {
			if (!isActive) {
				isActive = true;
				star.Show();
				for (int i=0; i<targetsPosition.Length; i++) {
					targetsPosition[i].GetComponent<Door043Target>().star.Show();
				}
			}
		}
		
		if (isShot) {
			
			time += Time.deltaTime;
			
			// Projectile motion: the rise is speed·t·sin(angle) − g·t²/2 and the horizontal travel
			// is speed·t·cos(angle), with t summed from frame deltas.
			deltaY = speed * time * Mathf.Sin(angle) - g * Mathf.Pow(time, 2) / 2;
			posX = speed * time * Mathf.Cos(angle);

			// Horizontal travel is shown as depth. The stone shrinks linearly until posX reaches
			// 0.9, a scale of about 0.31, and then keeps that size.
			if (posX <= 0.9f) {
				positionScale.x = positionScale.y = 1f - posX / 1.3f;
			}

			Vector3 pos = transform.localPosition;
			pos.y = height + deltaY;
			// Depth starts at -3 and grows with travel, which the target and floor checks below
			// depend on.
			pos.z = -3 + posX;
			transform.localPosition = pos;

			foreach (Transform target in targetsPosition) {
				// A hit needs the 3D distance within 1 and the x/y distance within 0.4, so the
				// stone must reach the target at a matching depth and screen position. Targets
				// already crushed are skipped.
				if (Vector3.Distance(target.localPosition, transform.localPosition) <= 1f &&
				    Vector2.Distance(target.localPosition, transform.localPosition) <= 0.4f &&
				    target.GetComponent<Door043Target>().isCrush == false) {
					
					target.GetComponent<Door043Target>().isCrush = true;
					target.GetComponent<Door043Target>().star.Complete();
					AudioSource.PlayClipAtPoint(gameManager.sndGlass, Camera.main.transform.position);
					// Snaps the stone onto the target so it appears to stop there.
					transform.localPosition = target.transform.localPosition;
					target.GetComponent<Door043Target>().shatters.SetActive(true);
					target.GetComponent<tk2dSprite>().SetSprite("Sphere_bearer");
					Hit();
				} 
			}
			
			// The floor line rises as the stone goes deeper: -2.3 at z = -3 and -1.3 at z = 0.
			// Falling below it or travelling 3 units ends the shot.
			float toStop = -1.3f + transform.localPosition.z / 3;
			
			if (transform.localPosition.y < toStop || posX >= 3) {
				AudioSource.PlayClipAtPoint(gameManager.sndTick, Camera.main.transform.position);
				Hit();
			}
			
			transform.localScale = positionScale;
		}
	}
	
	private void Hit()
	{
		if (isAllCrushed() == false) {
			isShot = false;
			powerController.MoveStartScale();
			time = 0f;
			deltaY = 0f;
			// ResetStone runs a second later, so the stone stays where it landed before jumping
			// back.
			Invoke("ResetStone", 1f);
		} else {		
			OpenThisDoor();		
			gameObject.SetActive(false);
			LeanTween.moveLocalX(powerLine, -3f, 0.5f);
		}
	}
	
	private void ResetStone()
	{
		powerController.isMoved = false;
		transform.localPosition = startPos;
		transform.localScale = Vector3.one;
		GetComponent<Collider>().enabled = true;
	}

	private bool isAllCrushed()
	{
		// Only the first five targets count, and targetsPosition needs at least five entries, each
		// carrying a Door043Target.
		if (targetsPosition[0].GetComponent<Door043Target>().isCrush &&
		    targetsPosition[1].GetComponent<Door043Target>().isCrush && 
		    targetsPosition[2].GetComponent<Door043Target>().isCrush &&
		    targetsPosition[3].GetComponent<Door043Target>().isCrush &&
		    targetsPosition[4].GetComponent<Door043Target>().isCrush) {
			return true;
		}
		return false;
	}

	private void OpenThisDoor() 
	{
		// Moves the level-switch region to a fixed local position as the door opens.
		switchLevelRegion.transform.localPosition = new Vector3(-1.1f, 0f, -3f);
		controller.OpenDoor();
		if (PlayerPrefs.GetInt("LastOpenedRoomID", 1) < 44) {
			PlayerPrefs.SetInt("LastOpenedRoomID", 44);
		}
		PlayerPrefs.SetInt("Room044State", 1);
		PlayerPrefs.Save();
		
		this.enabled = false;
	}
}
