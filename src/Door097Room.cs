/*
 * One room in a set of linked rooms: ChangeRoom plays a footstep and fades the shared black cover
 * in. While covered, it swaps this room for nextRooms[id], then fades the cover out.
 */
using UnityEngine;

public class Door097Room : MonoBehaviour 
{
	public Door097Room[] nextRooms;
	public Door097Controller roomscontroller;
	
	public TutorialStar star;
	
	void Start()
	{
		if(star!=null)
		{
			star.Show();
		}
	}
	
	public void ChangeRoom(int id)
	{
		AudioSource.PlayClipAtPoint(GameManager.Instance.sndFootStep,Camera.main.transform.position);
		LeanTween.alpha(roomscontroller.blackCover,1f,0.5f).setOnComplete(()=>{
			gameObject.SetActive(false);
			nextRooms[id].gameObject.SetActive(true);
			LeanTween.alpha(roomscontroller.blackCover,0f,0.5f);
		});
	}
}
