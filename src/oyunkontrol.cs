/*
 * Runs a race scene's UI and end-of-race payout, keeping progress in PlayerPrefs. Start resets
 * time scale, panels and cameras, and shows the mission panel when "single" is 0. After 30 seconds
 * it swaps startobj for finalobj. Buttons call the camera toggle, pause, resume and menu methods.
 * oyunbitti reads the place from posScript and adds money to "para". Two seconds later an
 * interstitial appears with the final panel in single mode, or the missionfinal panel otherwise.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class oyunkontrol : MonoBehaviour {
	public Camera ic, dis;
	public GameObject pausemenu, final,kontrolcanvas,gorevmenusu, missionfinal;
	/// <summary>
	/// False means camera dis is enabled and ic is disabled; cameradegis flips all three together.
	/// </summary>
	bool cameras;
	/// <summary>
	/// Static, so the last finishing place is shared by all instances and outlives this object.
	/// </summary>
	public static int pos;
	public Text postext, paratext,gorevtext,postext2,paratext2,gorevtext2,missiontext;
	public RPS_Position posScript;
	bool oyunaktif;
/// <summary>
/// Text color for a completed mission.
/// </summary>
public Color yesil;
/// <summary>
/// Text color for a failed mission.
/// </summary>
public Color kirmizi;
public GameObject finalobj;
public GameObject startobj;
	// Use this for initialization
	void Start () {
		// Invoke runs on scaled time, so time spent paused delays the swap.
		Invoke ("objkapat",30f);
		// A missing key reads as 0, so sound is on by default and any other stored value mutes all
		// audio.
		if (PlayerPrefs.GetInt ("ses") == 0) {
			AudioListener.volume = 1;
		} else {
			AudioListener.volume = 0;
		}
		finalobj.SetActive (false);
		startobj.SetActive (true);
		missionfinal.SetActive (false);
		gorevmenusu.SetActive (false);
		// A missing "single" key reads as 0, so mission mode is the default; the panel shows the
		// required place stored in "gorev".
		if (PlayerPrefs.GetInt("single")==0) {
			gorevtext.text = "" + PlayerPrefs.GetInt ("gorev");
			gorevmenusu.SetActive (true);
		}
		kontrolcanvas.SetActive (true);
		oyunaktif = true;
		// Time.timeScale is global and survives scene loads, so a pause left at 0 elsewhere would
		// otherwise freeze this scene.
		Time.timeScale = 1;
		final.SetActive (false);
		pausemenu.SetActive (false);
		cameras = false;
		ic.enabled = false;
		dis.enabled = true;
	}
	
	public void objkapat()
	{
		finalobj.SetActive (true);
		startobj.SetActive (false);
	}

	public void gorevmenusukapat_Buton () {
		gorevmenusu.SetActive (false);
		// Sets "oyun" to 1; oyunbitti sets it back to 0 when the race ends.
		PlayerPrefs.SetInt("oyun",1);
	}

	public void cameradegis()
	{
		if (cameras==false) {
			cameras = true;
			ic.enabled = true;
			dis.enabled = false;
		}else{
			cameras = false;
			ic.enabled = false;
			dis.enabled = true;
		}
	}
	
	public void pausebuton()
	{
		pausemenu.SetActive (true);
		// Also halts pending Invoke delays until devambuton sets the scale back to 1.
		Time.timeScale = 0;
		
	}
	
	public void devambuton()
	{
		Time.timeScale = 1;
		pausemenu.SetActive (false);
		
	}
	
	public void menubuton()
	{
		// Loads the scene named "Menu" by name, so a scene with that name must be in the build.
		Application.LoadLevel ("Menu");
		
	}
	
	/// <summary>
	/// Ends the race: hides the controls, then pays out by place and mode, with the result panel
	/// shown two seconds later by Invoke.
	/// </summary>
	public void oyunbitti()
	{
		PlayerPrefs.SetInt("oyun",0);
		oyunaktif = false;
		  kontrolcanvas.SetActive (false);
		if (PlayerPrefs.GetInt ("single")==1) {
			Invoke("oyunbitti2",2f);
			// Adds one to currentRacePosition, so pos 1 earns 300, pos 2 earns 200, pos 3 earns
			// 100 and any other place earns nothing.
			pos=posScript.currentRacePosition+1;
			
			if(pos==1)
			{
				postext.text = "" + pos;
				
				paratext.text ="300";
				// Money adds to the stored total, so 1000 in "para" becomes 1300.
				int gecerliPara=PlayerPrefs.GetInt("para")+300;
				PlayerPrefs.SetInt("para",gecerliPara);
			}
			else if(pos==2)
			{
				postext.text = "" + pos;
				
				paratext.text ="200";
				int gecerliPara=PlayerPrefs.GetInt("para")+200;
				PlayerPrefs.SetInt("para",gecerliPara);
				
			}
			else if(pos==3)
			{postext.text = "" + pos;
				
				paratext.text ="100";
				int gecerliPara=PlayerPrefs.GetInt("para")+100;
				PlayerPrefs.SetInt("para",gecerliPara);
				
			}
			else
			{postext.text = "" + pos;
				
				paratext.text ="0";
			}
		}else{
		Invoke("oyunbittimission",2f);
		// Mission mode uses the same place calculation as single mode, but rewards depend on
		// "gorev" and "bolum".
		pos=posScript.currentRacePosition+1;
		postext2.text=""+pos;
		gorevtext2.text=""+PlayerPrefs.GetInt("gorev");
	// "gorev" is the worst place that still completes the mission: with gorev 3, place 2 passes
	// and place 4 fails.
	if(pos<=PlayerPrefs.GetInt("gorev"))
		{
			// When "bolum" equals "level", the newest stage was played, so completing it unlocks
			// the next level and draws a new goal.
			if (PlayerPrefs.GetInt("bolum")==PlayerPrefs.GetInt("level")) {
				Debug.Log("yeni level geçti");
				int level=PlayerPrefs.GetInt("level")+1;
				PlayerPrefs.SetInt("level",level);
				// The integer overload excludes its upper bound, so the new goal is a place from 1
				// to 5.
				int randGorev=Random.Range(1,6);
				PlayerPrefs.SetInt("gorev",randGorev);
				missiontext.color=yesil;
				missiontext.text="completed";
				if(pos==1)
				{
				
					
					// The payout is a place base of 300, 200, 100 or 50 plus ten per bolum; with
					// bolum 4 in second place, 240 is added and shown.
					int baslangicPara=PlayerPrefs.GetInt("para")+300;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+300;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
				else if(pos==2)
				{
			
					int baslangicPara=PlayerPrefs.GetInt("para")+200;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+200;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
				else if(pos==3)
				{
					
					
					int baslangicPara=PlayerPrefs.GetInt("para")+100;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+100;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
				else
				{
				
					int baslangicPara=PlayerPrefs.GetInt("para")+50;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+50;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
			}else{
				// Replaying an earlier stage pays the same amounts but leaves "level" and "gorev"
				// unchanged.
				Debug.Log("eski bolumu oynadı");
				missiontext.color=yesil;
				missiontext.text="completed";
				if(pos==1)
				{
					
					
					int baslangicPara=PlayerPrefs.GetInt("para")+300;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+300;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
				else if(pos==2)
				{
					
					
					int baslangicPara=PlayerPrefs.GetInt("para")+200;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+200;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
				else if(pos==3)
				{
					
					int baslangicPara=PlayerPrefs.GetInt("para")+100;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+100;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
					
				}
				else
				{
					
					
					int baslangicPara=PlayerPrefs.GetInt("para")+50;
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=baslangicPara+bolumBonusu;
					int BonusPara2=bolumBonusu+50;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+BonusPara2;
				
				}
			}

			}else
			{
				// On failure every place gets only the bonus of ten per bolum, so bolum 7 adds 70.
				Debug.Log("gorev basarısız");
				missiontext.color=kirmizi;
				missiontext.text="failed";
				if(pos==1)
				{
				
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=PlayerPrefs.GetInt("para")+bolumBonusu;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+bolumBonusu;
					
				}
				else if(pos==2)
				{
					
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=PlayerPrefs.GetInt("para")+bolumBonusu;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+bolumBonusu;
					
				}
				else if(pos==3)
				{
					
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=PlayerPrefs.GetInt("para")+bolumBonusu;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+bolumBonusu;
					
				}
				else
				{
					
					int bolumBonusu=PlayerPrefs.GetInt("bolum")*10;
					int gecerliPara=PlayerPrefs.GetInt("para")+bolumBonusu;
					PlayerPrefs.SetInt("para",gecerliPara);
					paratext2.text=""+bolumBonusu;
				
				}
			}
		}
	}

	public void oyunbittimission()
	{
		// Shows the interstitial before the mission result panel is activated.
		AdmobVNTIS_Interstitial._showInterstitial();
		missionfinal.SetActive (true);
	}

	public void oyunbitti2()
	{
		// Shows the interstitial before the single-mode final panel is activated.
		AdmobVNTIS_Interstitial._showInterstitial();
		final.SetActive (true);
	}

}
