/*
 * Runs one play session: reads the level number saved in PlayerPrefs, shows that level's
 * instruction panel for 3 seconds, then activates the level and points the camera and map at it.
 * Each frame drains the time bar while play runs; that bar or the bike-health bar reaching zero
 * freezes time and shows the failure panel, while _LevelEnd freezes time and shows the success
 * panel. The buttons pause, resume, retry, return to the menu or advance, and canvas panels are
 * found by fixed child indices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour 
{
	public Canvas _canvas;
	public GameObject Levels;
	public BikeCamera MainCamera;
	public GameObject loading;
	public int LevelNo;
	Transform target;
	float timeDrain;
	void Start()
	{
		// timeScale carries over scene loads, so a scene entered from a frozen panel starts
		// unfrozen.
		Time.timeScale=1;
		// The time bar drains by this much every frame of play. From full, that is 10,000 frames, about
		// 167 seconds at 60 fps.
		timeDrain=0.0001f;
		LevelNo = PlayerPrefs.GetInt("LevelNo");
		// LevelNo must be 1 or more, since it picks child LevelNo-1.
		_canvas.transform.GetChild(17).transform.GetChild(LevelNo-1).gameObject.SetActive(true);
		StartCoroutine("_Instructions");
	}
	void Update () 
	{
		// The time bar stands still while the game is frozen or the instructions show.
		if(Time.timeScale!=0 && !_canvas.transform.GetChild(17).transform.GetChild(LevelNo-1).gameObject.activeSelf)
			TimeUp();
	}
    public void Level_slection(int l)
    {
        // Only levels 1 to 6 are activated; the level's first child becomes the camera and map
        // target.
        if (l > 0 && l < 7)
        {
            Levels.transform.GetChild(l-1).gameObject.SetActive(true);
            MainCamera.target = Levels.transform.GetChild(l-1).transform.GetChild(0);
            MainCamera.BikerMan = Levels.transform.GetChild(l-1).transform.GetChild(0);
            _canvas.transform.GetChild(12).GetComponent<MapCanvasController>().playerTransform = Levels.transform.GetChild(l-1).GetChild(0).transform;
        }
    }
    public void _Pause()
    {
		Time.timeScale=0;
        _canvas.transform.GetChild(11).gameObject.SetActive(true);
    }
    public void _Resume()
    {
		Time.timeScale=1;
        _canvas.transform.GetChild(11).gameObject.SetActive(false);
    }
    public void _Back()
	{
		loading.SetActive(true);
		Time.timeScale=1;
		SceneManager.LoadScene("MainMenu");		
	}
    public void _LevelEnd()
    {
		// Odd-numbered levels also show the panel at child 16, which OnYes and OnNo close.
		if(LevelNo%2!=0)
		{
			_canvas.transform.GetChild(16).gameObject.SetActive(true);

		}
        print("level6");
        _canvas.transform.GetChild(13).gameObject.SetActive(true);
		Time.timeScale=0;

    }
    public void _Retry()
    {
		loading.SetActive(true);
		Time.timeScale=1;
		SceneManager.LoadScene("GamePlay");		
    }
	public void _Next()
	{
		loading.SetActive(true);
		// LevelNo stays capped at 6; UnlockLevels only ever rises.
		if(LevelNo<6)
		{
			PlayerPrefs.SetInt("LevelNo",LevelNo+1);
		}
		// From level 3 this saves LevelNo 4 and raises UnlockLevels to at least 4.
		PlayerPrefs.SetInt("UnlockLevels",Mathf.Max(PlayerPrefs.GetInt("UnlockLevels"),LevelNo+1));
		SceneManager.LoadScene("GamePlay");
  	}
	public void _BikeHealth()
	{		
		_canvas.transform.GetChild(14).transform.GetChild(0).GetComponent<Image>().fillAmount-=0.03f;
		// fillAmount is clamped at 0, so from full the 34th call (34 × 0.03 > 1) reaches exactly
		// 0.
		if(_canvas.transform.GetChild(14).transform.GetChild(0).GetComponent<Image>().fillAmount==0)
		{
			print("ok");
			Time.timeScale=0;
			_canvas.transform.GetChild(15).gameObject.SetActive(true);
			_canvas.transform.GetChild(15).transform.GetChild(0).transform.GetChild(2).GetComponent<Text>().text="Health Down";
		}
	}
	public void TimeUp()
	{
		_canvas.transform.GetChild(14).transform.GetChild(1).GetComponent<Image>().fillAmount-=timeDrain;
		if(_canvas.transform.GetChild(14).transform.GetChild(1).GetComponent<Image>().fillAmount==0)
		{
			print("ok");
			Time.timeScale=0;
			_canvas.transform.GetChild(15).gameObject.SetActive(true);
			_canvas.transform.GetChild(15).transform.GetChild(0).transform.GetChild(2).GetComponent<Text>().text="Time Up";
		}
	}
	public void OnYes()
	{
		Application.OpenURL(" ");
		_canvas.transform.GetChild(16).gameObject.SetActive(false);
	}
	public void OnNo()
	{
		_canvas.transform.GetChild(16).gameObject.SetActive(false);
	}
	IEnumerator _Instructions()
	{
		yield return new WaitForSeconds(3f);
		_canvas.transform.GetChild(17).transform.GetChild(LevelNo-1).gameObject.SetActive(false);
		Level_slection(LevelNo);
	}
}
