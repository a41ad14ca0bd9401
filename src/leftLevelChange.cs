/*
 * A "previous campaign" button: a click lowers the shared CurrentLevel.levelcount, stopping at 1.
 * The button shows lastTex at 1 and the normal or hover texture otherwise. Start shows one of four
 * campaign level groups, chosen from levelcount when the scene starts.
 */
using UnityEngine;

public class leftLevelChange : MonoBehaviour {

	public GameObject compaign1Levels;
	public GameObject compaign2Levels;
	public GameObject compaign3Levels;
	public GameObject compaign4Levels;

	public AudioClip btnClick;

	public Texture2D bgnormalTex;
	public Texture2D bghoverTex;
	public Texture2D lastTex;

	/// <summary>
	/// Set true while at level 1, so Update puts bgnormalTex back only once after leaving 1 and
	/// doesn't overwrite the hover texture every frame.
	/// </summary>
	private bool onetime=true;
	
	void Awake(){
		onetime = true;
		if(CurrentLevel.levelcount==1){
			guiTexture.texture = lastTex;
		}
		else
		{
			guiTexture.texture = bgnormalTex;
		}
	}

	// Use this for initialization
	void Start () {
		// Any value other than 2 to 4, such as 0 or 5, falls through to campaign 1.
		if(CurrentLevel.levelcount==4)
		{
			compaign1Levels.SetActive(false);
			compaign2Levels.SetActive(false);
			compaign3Levels.SetActive(false);
			compaign4Levels.SetActive(true);
		}
		else if(CurrentLevel.levelcount==3)
		{
			compaign1Levels.SetActive(false);
			compaign2Levels.SetActive(false);
			compaign3Levels.SetActive(true);
			compaign4Levels.SetActive(false);
		}
		else if(CurrentLevel.levelcount==2)
		{
			compaign1Levels.SetActive(false);
			compaign2Levels.SetActive(true);
			compaign3Levels.SetActive(false);
			compaign4Levels.SetActive(false);
		}
		else
		{
			compaign1Levels.SetActive(true);
			compaign2Levels.SetActive(false);
			compaign3Levels.SetActive(false);
			compaign4Levels.SetActive(false);
		}
	}
	
	void OnMouseEnter(){
		
		if(CurrentLevel.levelcount == 1)
		{
			guiTexture.texture =lastTex;
		}
		else
		{
			guiTexture.texture =	 bghoverTex;
		}
	}
	
	void OnMouseExit(){
		if(CurrentLevel.levelcount == 1)
		{
			guiTexture.texture =lastTex;
		}
		else
		{
			guiTexture.texture =bgnormalTex;
		}
	}
	
	void Update () {
		if(CurrentLevel.levelcount == 1)
		{
			guiTexture.texture =lastTex;
			onetime=true;
		}
		else 
		{
			if(onetime==true)
			{
				guiTexture.texture =	bgnormalTex;
				onetime=false;
			}
		}
	}
	
	void OnMouseDown(){
		// The click sound plays only when the stored "soundfx" preference equals 1.
		if(PlayerPrefs.GetInt("soundfx") == 1){
			audio.PlayOneShot(btnClick,0.3f);
		}
		
		// At 1 the click changes nothing, so this button never lowers levelcount below 1.
		if(CurrentLevel.levelcount>1)
		{
		CurrentLevel.levelcount--;
		}
	
	}
}
