/*
 * Passes its id to ChangeRoom, which uses it as an index into nextRooms.
 */
using UnityEngine;

public class Door097Door : MonoBehaviour 
{
	public int id;

	public Door097Room room;

	public void ClickDoor()
	{
		room.ChangeRoom(id);
	}
}
