using UnityEngine;

public class Sound : MonoBehaviour
{
	public AudioSource backgroundAudio;
	public GameObject icon;
	int caseSwitch = 2;

	void Start(){
		// Any stored value other than 1, including a missing key, starts with music playing and
		// saves 2.
		if(PlayerPrefs.GetInt("Sound") == 1){
			caseSwitch = 1;
			CheckSound();
		}else{
			caseSwitch = 2;
			CheckSound();
		}
	}

	public void CheckSound(){	
		// Each call applies the current state, then flips caseSwitch so the next call does the
		// other one.
		switch (caseSwitch) {
		case 1:
			PlayerPrefs.SetInt("Sound", 1);
			backgroundAudio.Stop ();
			icon.GetComponent<tk2dSprite> ().SetSprite ("musicOff");
			caseSwitch++;
			break;
		case 2:
			PlayerPrefs.SetInt("Sound", 2);
			backgroundAudio.Play ();
			icon.GetComponent<tk2dSprite> ().SetSprite ("music");
			caseSwitch = 1;
			break;			
		}


		PlayerPrefs.Save ();
	}
}
