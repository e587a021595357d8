/*
 * Starts a random number of its cats one after another, spaced by delay seconds.
 */
using UnityEngine;
using System.Collections;

public class CatArmyManager : MonoBehaviour {

    public CatArmy[] catarmies;

	public float delay = 0.5f;

	public void Init(GamePlayManager gamePlayManager, float speed)
	{
		transform.SetParent(gamePlayManager.transform);
		foreach( CatArmy catarmy in catarmies )
			catarmy.Init(gamePlayManager);

		StartCoroutine(ActivateCatArmies(speed, delay));
	}

	IEnumerator ActivateCatArmies (float speed, float delay) 
	{
		// The roll runs from 0 to Length-1 and cats 0 up to the roll start, so at least one and at
		// most all run; with 4 cats and a roll of 2, cats 0, 1 and 2 start 0.5 s apart.
		int randomNumber = Random.Range(0, catarmies.Length);

		for(int i = 0; i < catarmies.Length; i++)
		{
			if(i <= randomNumber)
			{
				catarmies[i].StartArmy(speed);
				yield return new WaitForSeconds (delay);
			}
		}
	}
}
