/*
 * Level-select for the Night mode: Update shows each level button or its locked cover from the
 * saved MMLN flags. Picking a level stores it in a static and saves "Night" as the mode, so
 * GameMaster can unlock the next level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LockingManagementModrenNight : MonoBehaviour
{
	public static int LevelNumberMMN = 1;
	bool togleAchievement;
	public GameObject[] LevelsNo;
	public GameObject[] LevelLocked;
	public GameObject LoadingSplash;

	void Start () 
	{
		togleAchievement = true;
		if(LoadingSplash)
		{
			LoadingSplash.gameObject.SetActive (false);
		}
	


	}

	void Update () 
	{
		for(int i =0; i< LevelsNo.Length;i++)
		{
			// Button i is level i+2, so index 0 reads MMLN2; LevelLocked must be at least as long
			// as LevelsNo.
			if(PlayerPrefs.GetInt("MMLN" +(i+2) ) == 1 )
			{
				LevelsNo[i].gameObject.SetActive(true);
				LevelLocked[i].gameObject.SetActive(false);
				
			}
			else
			{
				LevelsNo[i].gameObject.SetActive(false);
				LevelLocked[i].gameObject.SetActive(true);
				
			}	
			
		}	
		
	}
	public void LoadLevel1(int lvl)
	{
		LevelNumberMMN = lvl;

		StartCoroutine(ShowAds());

		LoadingSplash.gameObject.SetActive(true);

		PlayerPrefs.SetString("mode","Night");
		
	}

	/// <summary>
	/// Saves the scene name in PlayerPrefs, then opens Inventory.
	/// </summary>
	public void LoadScene(string scene)
	{
		PlayerPrefs.SetString("scene",scene);
		SceneManager.LoadSceneAsync("Inventory");
	}

	IEnumerator ShowAds()

	{

		yield return new WaitForSeconds(0.5f);

	}
}
