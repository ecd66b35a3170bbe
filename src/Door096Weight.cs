/*
 * A draggable weight in the Door096 balance puzzle: pressing it makes it follow the pointer
 * through tk2dUIManager input updates. Releasing it near another weight swaps the two between
 * their cells and has the controller lay out and recheck every cell. A release anywhere else sends
 * it back to startPos.
 */
using UnityEngine;

public class Door096Weight : tk2dUIBaseItemControl
{
	public tk2dUIManager uiManager;
	public int value;
	public int id;
	public Door096WeigthsController wController;
	public TutorialStar star;

	private bool isBtnActive;
	private Vector3 offset = Vector3.zero; 
	private Vector3 startPos = Vector3.zero;
	private GameManager gameManager;
	
	public void MoveWeigth(Door096Ocular ocular)
	{
		star.Complete();
		// Uses the same bands as MoveOcular: 5 and up gives local y −1.3, 3–4 gives −0.6, 1–2
		// gives −0.1 and below 1 gives 0. The result becomes startPos, so a failed drop returns
		// here.
		int position = ocular.startWeight+value;
		if(position>=5)
		{
			transform.localPosition = new Vector3(transform.localPosition.x,-1.3f,transform.localPosition.z);
		}
		else
		{
			if(position<5 && position>=3)
			{
				transform.localPosition = new Vector3(transform.localPosition.x,-0.6f,transform.localPosition.z);
			}
			else
			{
				if(position<3 && position>=1)
				{
					transform.localPosition = new Vector3(transform.localPosition.x,-0.1f,transform.localPosition.z);
				}
				else
				{
					if(position<1)
					{
						transform.localPosition = new Vector3(transform.localPosition.x,0,transform.localPosition.z);
					}
				}
			}
		}
		ocular.MoveOcular(value);
		startPos = transform.localPosition;
	}
	
	public void MoveToStartPos()
	{
		transform.localPosition = startPos;
	}
	
	// Use this for initialization
	void Start () 
	{
		gameManager = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>();
		startPos = transform.localPosition;
	}
	
	void OnEnable()
	{
		if(uiItem)
		{
			uiItem.OnDown+=ButtonDown;
			uiItem.OnRelease+=ButtonRelease;
		}
	}
	
	void OnDisable() 
	{
		if(uiItem)
		{
			uiItem.OnDown-=ButtonDown;
			uiItem.OnRelease-=ButtonRelease;
		}
		// If the component is disabled mid-drag, this removes the input-update hook so it stops
		// firing.
		if(isBtnActive)
		{
			if (tk2dUIManager.Instance__NoCreate != null)
				tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
			isBtnActive = false;
		}
	}

	void UpdateBtnPosition()
	{
		Vector3 newPos = CalculateNewPos();
		newPos.z = transform.position.z;
		transform.position = newPos;
	}
	
	Vector3 CalculateNewPos()
	{
		Vector2 fingerPos = uiItem.Touch.position;
		Camera myCamera = tk2dUIManager.Instance.GetUICameraForControl(gameObject);
		// The depth passed in is the Z distance from the camera to the weight, so the point lands
		// in the weight's plane.
		Vector3 newPos = myCamera.ScreenToWorldPoint(new Vector3(fingerPos.x, fingerPos.y, transform.position.z - myCamera.transform.position.z));
		newPos.z = transform.position.z;
		newPos += offset;	// adding the original offset to the new pos.
		return newPos;
	}

	/// <summary>
	/// Raises the button down event.
	/// </summary>
	public void ButtonDown()
	{
		// The isBtnActive check keeps UpdateBtnPosition from being subscribed twice.
		if(!isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate += UpdateBtnPosition;
		}
		isBtnActive = true;
		// offset is zeroed first so CalculateNewPos returns the raw pointer point. The difference
		// then keeps the grab point under the finger; grabbing 0.2 right of centre keeps that 0.2
		// for the whole drag.
		offset = Vector3.zero;
		Vector3 newPos = CalculateNewPos();
		offset = transform.position - newPos;	// Saving the btnOriginalPos in order to drag at the same exact position.

		AudioSource.PlayClipAtPoint(gameManager.sndTap,Camera.main.transform.position);
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y,-5);
	}
	
	/// <summary>
	/// Raises the button release event.
	/// </summary>
	public void ButtonRelease()
	{
		if(isBtnActive)
		{
			tk2dUIManager.Instance.OnInputUpdate -= UpdateBtnPosition;
		}
		isBtnActive = false;
		AudioSource.PlayClipAtPoint(gameManager.sndTap,Camera.main.transform.position);
			for(int a=0;a<wController.cells.Length;a++)
			{
				// A swap happens within 0.3 world units of another weight, and the weight's own
				// cell is skipped by id. Both weights are reparented, the cell references are
				// exchanged and the local positions are zeroed before CheckWeights lays them out
				// again.
				if(Vector2.Distance(transform.position,wController.cells[a].weight.transform.position)<=0.3f && id!=wController.cells[a].weight.id)
				{
					Door096Weight prevWeight = this;
					int oldCell = wController.GetCell(prevWeight);
					wController.cells[oldCell].weight.transform.parent = wController.cells[a].transform;
					wController.cells[a].weight.transform.parent = wController.cells[oldCell].transform;
					wController.cells[oldCell].weight = wController.cells[a].weight;
					wController.cells[a].weight = prevWeight;
					wController.cells[oldCell].weight.transform.localPosition = Vector3.zero;
					wController.cells[a].weight.transform.localPosition = Vector3.zero;
					wController.CheckWeights();
					break;
				}
				// This is reached only when no cell matched, since a match breaks out of the loop
				// first.
				if(a==wController.cells.Length-1)
				{
					MoveToStartPos();
				}
			}
	}
}
