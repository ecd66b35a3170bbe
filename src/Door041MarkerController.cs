/*
 * Tracks the room 41 marks. On the first frame the room is active it shows every mark's tutorial
 * star. Each marker press then calls CheckMarks, which sets the tutorial state from the marks'
 * alpha. Once all of them are lit, CheckMarks fades the marks and the laser and opens the door to
 * room 42.
 */
using UnityEngine;

public class Door041MarkerController : MonoBehaviour {

	public RoomController controller;
	public tk2dSprite[] marks;
	public GameObject laser;
	private bool isActive = false;

	void Update(){
		if (GameManager.Instance.GetActiveRoomId().Equals (controller.roomID) && !isActive) {
			isActive = true;
			// Each entry in marks needs a Door041Marker component for its star.
			for(int i = 0; i < marks.Length; i++){
			  marks [i].GetComponent<Door041Marker> ().star.Show ();
			}
		}
	}

	/// <summary>
	/// Walks marks in order and stops at the first one that is not fully opaque; the state is that
	/// index plus 1. Example: marks 0 to 2 lit and mark 3 dark gives state 4, even if later marks
	/// are lit. Marks 0 to 17 are checked, and when all are lit the state is set to 0 and the
	/// ending runs.
	/// </summary>
	public void CheckMarks(){
		// Alpha is read after the marker's fade completes, so the mark just pressed already
		// counts.
		if (marks [0].color.a >= 1) {
			controller.tutorialAnimator.SetInteger("State",2);
			if (marks [1].color.a >= 1) {
				controller.tutorialAnimator.SetInteger("State",3);
				if(marks[2].color.a >= 1){
					controller.tutorialAnimator.SetInteger("State",4);
					if(marks[3].color.a >= 1){
						controller.tutorialAnimator.SetInteger("State",5);
						if(marks[4].color.a >= 1){
							controller.tutorialAnimator.SetInteger("State",6);
							if(marks[5].color.a >= 1){
								controller.tutorialAnimator.SetInteger("State",7);
								if(marks[6].color.a >= 1){
									controller.tutorialAnimator.SetInteger("State",8);
									if(marks[7].color.a >= 1){
										controller.tutorialAnimator.SetInteger("State",9);
										if(marks[8].color.a >= 1){
											controller.tutorialAnimator.SetInteger("State",10);
											if(marks[9].color.a >= 1){
												controller.tutorialAnimator.SetInteger("State",11);
												if(marks[10].color.a >= 1){
													controller.tutorialAnimator.SetInteger("State",12);
													if(marks[11].color.a >= 1){
														controller.tutorialAnimator.SetInteger("State",13);
														if(marks[12].color.a >= 1){
															controller.tutorialAnimator.SetInteger("State",14);
															if(marks[13].color.a >= 1){
																controller.tutorialAnimator.SetInteger("State",15);
																if(marks[14].color.a >= 1){
																	controller.tutorialAnimator.SetInteger("State",16);
																	if(marks[15].color.a >= 1){
																		controller.tutorialAnimator.SetInteger("State",17);
																		if(marks[16].color.a >= 1){
																			controller.tutorialAnimator.SetInteger("State",18);
																			if(marks[17].color.a >= 1){
																				controller.tutorialAnimator.SetInteger("State",0);
																				// Fades every entry in marks, then opens the door
																				// when the laser fade ends.
																				foreach (tk2dSprite mark in marks) {
																			   	  	  LeanTween.alpha(mark.gameObject, 0, 0.5f);
																				}
																	     	      LeanTween.alpha(laser, 0, 0.5f).setOnComplete (() => {
																			      OpenThisDoor ();
																				}); 
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		} else {
			controller.tutorialAnimator.SetInteger("State",1);
		}
	}

	private void OpenThisDoor(){
		controller.OpenDoor();
		// The same forward-only save as the other doors: 42 is written only if the stored id is
		// lower.
		if (PlayerPrefs.GetInt ("LastOpenedRoomID", 1) < 42) {
			PlayerPrefs.SetInt ("LastOpenedRoomID", 42);
		}
		PlayerPrefs.SetInt ("Room042State", 1);
		PlayerPrefs.Save ();
		enabled = false;
	}
}
