/*
 * Moves an eyepiece to one of four heights set by startWeight plus a weight value, and marks it
 * valid only in the second-lowest band.
 */
using UnityEngine;

public class Door096Ocular : MonoBehaviour 
{
	public int startWeight;
	public GameObject upVeko;
	public GameObject bottomVeko;
	public bool isValid;
	
	public void MoveOcular(int value)
	{
		// Bands: 5 and up gives y 3.5, 3–4 gives 2.75, and below 1 gives 1.7. Only 1–2 gives 1.95,
		// sets isValid true and makes both lids transparent after the move. For example,
		// startWeight 2 with value −1 gives 1, which is valid.
		int position = startWeight+value;
		if(position>=5)
		{
			LeanTween.moveLocalY(gameObject,3.5f,0.3f);
			upVeko.GetComponent<tk2dSprite>().color = bottomVeko.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
			isValid=false;
		}
		else
		{
			if(position<5 && position>=3)
			{
				LeanTween.moveLocalY(gameObject,2.75f,0.3f);
				upVeko.GetComponent<tk2dSprite>().color = bottomVeko.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
				isValid=false;
			}
			else
			{
				if(position<3 && position>=1)
				{
					LeanTween.moveLocalY(gameObject,1.95f,0.3f).setOnComplete(
						()=>{
						bottomVeko.GetComponent<tk2dSprite>().color = upVeko.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
						});
					isValid=true;
				}
				else
				{
					if(position<1)
					{
						LeanTween.moveLocalY(gameObject,1.7f,0.3f);
						upVeko.GetComponent<tk2dSprite>().color = bottomVeko.GetComponent<tk2dSprite>().color = new Color(1,1,1,1);
						isValid=false;
					}
				}
			}
		}
	}
}
