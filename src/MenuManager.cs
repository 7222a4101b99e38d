/*
 * Drives the main menu scene. It switches between four tabs (race, bike selection, settings,
 * social), lets the player browse, buy and activate bikes, cycles sound, graphics and control
 * preferences, and opens level selection before loading the race scene. Persistent state lives in
 * PlayerPrefs keys such as "para" (the balance shown with "$"), "aktifmotor", the "motor"+index
 * ownership flags, "level", "ses", "g" and "c". Most handlers change a key or the tab index, then
 * call the matching refresh method to redraw the UI from those keys. Start must run first, since
 * it fetches the AudioSource that the handlers play their click sound through.
 */
using UnityEngine;
using SA.Analytics.Google;  // for developer analytic
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

    public Material motomat;
    public Texture[] mototex;

    AudioSource ses;
    public Color aktif, pasif;
    public AudioClip buton;
   

    public Text menuadiText;
    public GameObject motoselect;
    public GameObject setting;
    public GameObject socialnetwork;
    public GameObject objeler3d;
    public GameObject ikili, tekli;
    public GameObject store, playbut;

    public GameObject loading;

    /// <summary>
    /// Index of the visible tab: 0 main, 1 bike select, 2 settings, 3 social; butonkontrol only
    /// logs any other value and leaves the panels as they were.
    /// </summary>
    int butonsecim;

    /// <summary>
    /// Bike currently browsed in the selection tab, kept within 0..motorlarSecimmenusu.Length-1 by
    /// the arrow buttons; it can differ from the stored "aktifmotor" until a bike is chosen.
    /// </summary>
    int secilimotor;

    public Image singleraceImage;
    public Image selectmotoImage;
    public Image settingsImage;
    public Image socialnetworkImage;



    /// <summary>
    /// Parallel arrays indexed by bike number; motorkontrol indexes motorlarsecimCanvas, motoaktif
    /// and motopasif with every index of motorlarSecimmenusu, so those must be at least as long.
    /// </summary>
    public GameObject[] motorlarSecimmenusu;
    public GameObject[] motorlarsecimCanvas;
    public GameObject[] motorlargenelgorunum;
    public GameObject[] motoaktif;
    public GameObject[] motopasif;

    public Text sesacikkapali;
    public Text graphictext;

    public Text anapara;


    public Text moto1fiyattext;
    public Text moto2fiyattext;
    public Text moto3fiyattext;
    public Text moto4fiyattext;
    public Text controltext;

    public int moto1fiyat;
    public int moto2fiyat;
    public int moto3fiyat;
    public int moto4fiyat;

    public string moto1name;
    public string moto2name;
    public string moto3name;
    public string moto4name;
    public string moto5name;

    public Text moto1nameText;
    public Text moto2nameText;
    public Text moto3nameText;
    public Text moto4nameText;
    public Text moto5nameText;


    /// <summary>
    /// Level buttons indexed by level number; levelkontrol starts at 1, so element 0 is never
    /// changed.
    /// </summary>
    public GameObject[] leveller;
    public Sprite aktifimage;
    public Sprite pasifimage;



    public GameObject bolumsecim;

    public GameObject levelsecim;



    // Use this for initialization
    void Start()
    {

        // Restores normal time flow on entering the menu, since a time scale left at 0 would
        // freeze anything driven by scaled time here.
        Time.timeScale = 1;
        Manager.StartTracking();

        PlayerPrefs.SetInt("oyun", 0);


        // GetInt returns 0 for a missing key, so a first launch starts with level 1 unlocked.
        if (PlayerPrefs.GetInt("level") == 0)
        {
            PlayerPrefs.SetInt("level", 1);
        }

        if (PlayerPrefs.GetInt("gorev") == 0)
        {
            // With int arguments Random.Range excludes the upper bound, so the stored value is 1
            // to 5; being non-zero, it is kept on later launches.
            int rastgele = Random.Range(1, 6);
            PlayerPrefs.SetInt("gorev", rastgele);
        }



        levelkontrol();



        bolumsecim.SetActive(false);
        levelsecim.SetActive(false);

        AdmobVNTIS._showBanner();




        loading.SetActive(false);

        store.SetActive(false);

        // Marks bike 0 as owned on every start, so at least one bike is always usable; the buy
        // methods cover indices 1 to 4.
        PlayerPrefs.SetInt("motor0", 1);
        ses = GetComponent<AudioSource>();

        // Opens on the main tab; butonkontrol also refreshes the balance text and the bike
        // display.
        butonsecim = 0;
        butonkontrol();


        secilimotor = PlayerPrefs.GetInt("aktifmotor");



        seskontrol();
        grafikkontrol();

        
        // Prices and names come from fields set on the component, not from PlayerPrefs.
        moto1fiyattext.text = "" + moto1fiyat;
        moto2fiyattext.text = ""+ moto2fiyat;
        moto3fiyattext.text = "" + moto3fiyat;
        moto4fiyattext.text = "" + moto4fiyat;



        moto1nameText.text = moto1name;
        moto2nameText.text = moto2name;
        moto3nameText.text = moto3name;
        moto4nameText.text = moto4name;
        moto5nameText.text = moto5name;






        // Only 0 and 1 produce a label here; contkontrol also labels other values.
        if (PlayerPrefs.GetInt("c") == 0)
        {
            controltext.text = "Button";
        }
        else if (PlayerPrefs.GetInt("c") == 1)
        {
            controltext.text = "Tilt";
        }

    }

    /// <summary>
    /// Unlocks level buttons up to the stored "level": for example, with "level" 3 and six buttons,
    /// buttons 1 to 3 are enabled, show the active sprite and their number, while 4 and 5 are
    /// disabled with the inactive sprite and a blank label.
    /// </summary>
    public void levelkontrol()
    {
        for (int i = 1; i < leveller.Length; i++)
        {
            if (i <= PlayerPrefs.GetInt("level"))
            {
                leveller[i].GetComponent<Button>().enabled = true;
                leveller[i].GetComponent<Image>().sprite = aktifimage;

                leveller[i].GetComponentInChildren<Text>().text = "" + i;
            }
            else
            {
                leveller[i].GetComponent<Button>().enabled = false;
                leveller[i].GetComponent<Image>().sprite = pasifimage;
                leveller[i].GetComponentInChildren<Text>().text = "";
            }


        }



    }


    /// <summary>
    /// Saves the chosen level under "bolum" so it can be read after the "Level" scene loads; the
    /// loading overlay is shown before the load starts.
    /// </summary>
    public void levellerButon(int bolum)
    {

        ses.PlayOneShot(buton);
        PlayerPrefs.SetInt("bolum", bolum);
        loading.SetActive(true);
        Application.LoadLevel("Level");
    }

    public void bolumsecimKapat()
    {
        ses.PlayOneShot(buton);
        bolumsecim.SetActive(false);
        objeler3d.SetActive(true);

    }
    public void levelsecimKapat()
    {
        ses.PlayOneShot(buton);
        levelsecim.SetActive(false);

    }


    /// <summary>
    /// Single race sets "single" to 1 and loads directly, skipping level selection.
    /// </summary>
    public void singleplayermod_Buton()
    {
        ses.PlayOneShot(buton);
        loading.SetActive(true);
        PlayerPrefs.SetInt("single",1);
        Application.LoadLevel("Level");
    }

    /// <summary>
    /// Mission mode sets "single" to 0 and opens the level panel instead of loading.
    /// </summary>
    public void missionmod_buton()
    {
        ses.PlayOneShot(buton);
        PlayerPrefs.SetInt("single", 0);
        levelsecim.SetActive(true);
      
        

    }





    /// <summary>
    /// Redraws the menu for butonsecim. Each valid tab activates at most one of the three panels
    /// (none on tab 0, which shows the play button instead), colours its own tab image aktif and
    /// the others pasif, and sets the title; tab 1 shows the balance as the title. The 3D objects
    /// stay visible only on tabs 0 and 1, and ikili/tekli are switched only by those two tabs.
    /// </summary>
    public void butonkontrol()
    {
        anapara.text = "" + PlayerPrefs.GetInt("para");

        if (butonsecim == 0)
        {

            motoselect.SetActive(false);
            setting.SetActive(false);
            socialnetwork.SetActive(false);

            playbut.SetActive(true);

            singleraceImage.color = aktif;
            selectmotoImage.color = pasif;
            settingsImage.color = pasif;
            socialnetworkImage.color = pasif;
            menuadiText.text = "main menu";


            objeler3d.SetActive(true);

            ikili.SetActive(true);
            tekli.SetActive(false);


        }
        else if (butonsecim == 1)
        {

            // Browsing restarts at the active bike each time this tab opens.
            secilimotor = PlayerPrefs.GetInt("aktifmotor");


            motoselect.SetActive(true);
            setting.SetActive(false);
            socialnetwork.SetActive(false);

            playbut.SetActive(false);
            singleraceImage.color = pasif;
            selectmotoImage.color = aktif;
            settingsImage.color = pasif;
            socialnetworkImage.color = pasif;
            menuadiText.text = "$" + PlayerPrefs.GetInt("para");

            objeler3d.SetActive(true);

            ikili.SetActive(false);
            tekli.SetActive(true);

        }
        else if (butonsecim == 2)
        {


            motoselect.SetActive(false);
            setting.SetActive(true);
            socialnetwork.SetActive(false);

            playbut.SetActive(false);
            singleraceImage.color = pasif;
            selectmotoImage.color = pasif;
            settingsImage.color = aktif;
            socialnetworkImage.color = pasif;
            menuadiText.text = "settings";


            objeler3d.SetActive(false);
        }

        else if (butonsecim == 3)
        {


            motoselect.SetActive(false);
            setting.SetActive(false);
            socialnetwork.SetActive(true);
            playbut.SetActive(false);

            singleraceImage.color = pasif;
            selectmotoImage.color = pasif;
            settingsImage.color = pasif;
            socialnetworkImage.color = aktif;
            menuadiText.text = "social networks";


            objeler3d.SetActive(false);
        }
        else
        {
            Debug.Log("fazla değer girildi");
        }

        // Runs for every tab, so the bike models and material always match the stored choice.
        motorkontrol();
    }



    /// <summary>
    /// Hides the 3D scene and shows the mode panel; bolumsecimKapat reverses both.
    /// </summary>
    public void playButon()
    {

        ses.PlayOneShot(buton);
        objeler3d.SetActive(false);
        bolumsecim.SetActive(true);

    }

    public void Button_singleRace()
    {
        ses.PlayOneShot(buton);
        butonsecim = 0;
        butonkontrol();
    }

    public void Button_selectMoto()
    {
        ses.PlayOneShot(buton);
        butonsecim = 1;
        butonkontrol();

    }
    public void Button_settings()
    {
        ses.PlayOneShot(buton);
        butonsecim = 2;
        butonkontrol();

    }

    public void Button_socialNetwork()
    {
        ses.PlayOneShot(buton);
        butonsecim = 3;
        butonkontrol();

    }


    /// <summary>
    /// Steps back, stopping at index 0.
    /// </summary>
    public void Button_Sol()
    {
        ses.PlayOneShot(buton);
        if (secilimotor > 0)
        {
            
            Debug.Log("maksimum sayi" + secilimotor+"toplam motor sayisi"+ motorlarSecimmenusu.Length);

            secilimotor--;
        }

        motorkontrol();
    }


    public void Button_Sag()
    {
        ses.PlayOneShot(buton);
        // Steps forward, stopping at the last bike: with five bikes and index 4, the index stays
        // at 4.
        if (secilimotor < motorlarSecimmenusu.Length - 1)
        {
            secilimotor++;
        }
        motorkontrol();
    }



    /// <summary>
    /// Shows only the browsed bike's model and canvas and hides the rest. For the browsed bike, its
    /// "motor"+index flag picks the active object (owned) or the inactive one (not owned, value 0).
    /// </summary>
    public void motorkontrol()
    {
        for (int i = 0; i < motorlarSecimmenusu.Length; i++)
        {
            if (i == secilimotor)
            {
                motorlarSecimmenusu[i].SetActive(true);
                motorlarsecimCanvas[i].SetActive(true);


                string deger = "motor" + i.ToString();
                if (PlayerPrefs.GetInt(deger) == 0)
                {
                    motoaktif[i].SetActive(false);
                    motopasif[i].SetActive(true);
                }
                else
                {
                    motoaktif[i].SetActive(true);
                    motopasif[i].SetActive(false);
                }
            }
            else
            {

                motorlarSecimmenusu[i].SetActive(false);
                motorlarsecimCanvas[i].SetActive(false);

            }

        }
        
        
        // Uses the stored "aktifmotor", not the browsed index, so the material keeps the active
        // bike's texture while browsing; mototex needs an entry for every value "aktifmotor" can
        // hold.
        motomat.mainTexture = mototex[PlayerPrefs.GetInt("aktifmotor")];

    }



    /// <summary>
    /// Makes the given bike active and returns to the main tab, which redraws the bike display.
    /// </summary>
    public void Button_motorsec(int aktif)
    {
        PlayerPrefs.SetInt("aktifmotor", aktif);
        butonsecim = 0;
        butonkontrol();
        motorkontrol();

    }

    public void StoreButon()
    {
        ses.PlayOneShot(buton);
        objeler3d.SetActive(false);
        store.SetActive(true);

    }


    /// <summary>
    /// Returning from the store always lands on the main tab.
    /// </summary>
    public void StoreButon_BACK()
    {
        objeler3d.SetActive(true);
        store.SetActive(false);
        ses.PlayOneShot(buton);
        butonsecim = 0;
        butonkontrol();
    }



    /// <summary>
    /// Flips "ses" between 0 and 1; any other stored value is left unchanged.
    /// </summary>
    public void sesAcKapatButon()
    {
        if (PlayerPrefs.GetInt("ses") == 0)
        {
            PlayerPrefs.SetInt("ses", 1);
        }
        else if (PlayerPrefs.GetInt("ses") == 1)
        {
            PlayerPrefs.SetInt("ses", 0);
        }
        seskontrol();
    }

    /// <summary>
    /// A "ses" value of 0 means sound on; AudioListener.volume mutes or restores all audio at once.
    /// </summary>
    public void seskontrol()
    {
        if (PlayerPrefs.GetInt("ses") == 0)
        {
            sesacikkapali.text = "on";
            AudioListener.volume = 1;
        }
        else
        {
            sesacikkapali.text = "off";
            AudioListener.volume = 0;
        }
    }

    /// <summary>
    /// Cycles "g" through 0, 1 and 2; any other value restarts at 0.
    /// </summary>
    public void graphic_DegisButon()
    {
        if (PlayerPrefs.GetInt("g") == 0)
        {
            PlayerPrefs.SetInt("g", 1);
        }
        else if (PlayerPrefs.GetInt("g") == 1)
        {
            PlayerPrefs.SetInt("g", 2);
        }
        else
        {
            PlayerPrefs.SetInt("g", 0);
        }

        grafikkontrol();
        ses.PlayOneShot(buton);
    }
    /// <summary>
    /// Toggles "c" between 0 (buttons) and 1 (tilt); any value other than 0 resets to 0.
    /// </summary>
    public void control_DegisButon()
    {

        if (PlayerPrefs.GetInt("c") == 0)
        {
            PlayerPrefs.SetInt("c", 1);
        }
        else
        {
            PlayerPrefs.SetInt("c", 0);
        }

        contkontrol();
        ses.PlayOneShot(buton);
    }

    public void contkontrol()
    {
        if (PlayerPrefs.GetInt("c") == 0)
        {
            controltext.text = "Button";
        }
        else if (PlayerPrefs.GetInt("c") == 1)
        {
            controltext.text = "Tilt";
        }
        else
        {
            controltext.text = "good";
        }
    }

    /// <summary>
    /// Maps "g" to a label: 0 fast, 1 simple, anything else good.
    /// </summary>
    public void grafikkontrol()
    {
        if (PlayerPrefs.GetInt("g") == 0)
        {
            graphictext.text = "fast";
        }
        else if (PlayerPrefs.GetInt("g") == 1)
        {
            graphictext.text = "simple";
        }
        else
        {
            graphictext.text = "good";
        }
    }




    /// <summary>
    /// Opens external pages through the platform's URL handler; this one uses the market: scheme
    /// rather than a web address.
    /// </summary>
    public void moregamebuton()
    {
        Application.OpenURL("market://search?q=pub:Example+Studio");
    }



    public void facebook()
    {

        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
    public void youtube()
    {
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID");
    }
    public void twitter()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }
    public void instagram()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
    }






    /// <summary>
    /// Price fields are offset by one from bike indices, because bike 0 is free: moto1fiyat buys
    /// "motor1". Example: with a balance of 500 and a price of 300, the balance becomes 200, bike 1
    /// is marked owned and made active, and both displays refresh.
    /// </summary>
    public void BUY_motor_2()
    {
        if (PlayerPrefs.GetInt("para") >= moto1fiyat)
        {
            int bedel = (PlayerPrefs.GetInt("para")) - moto1fiyat;
            PlayerPrefs.SetInt("para", bedel);

            PlayerPrefs.SetInt("motor1", 1);
            PlayerPrefs.SetInt("aktifmotor", 1);
            motorkontrol();
            butonkontrol();

            ses.PlayOneShot(buton);

        }
        else
        {
            // A balance below the price opens the store instead of buying.
            StoreButon();
        }

    }
    public void BUY_motor_3()
    {
        if (PlayerPrefs.GetInt("para") >= moto2fiyat)
        {
            int bedel = (PlayerPrefs.GetInt("para")) - moto2fiyat;
            PlayerPrefs.SetInt("para", bedel);

            PlayerPrefs.SetInt("motor2", 1);
            PlayerPrefs.SetInt("aktifmotor", 2);
            motorkontrol();
            butonkontrol();

            ses.PlayOneShot(buton);

        }
        else
        {
            StoreButon();
        }

    }
    public void BUY_motor_4()
    {
        if (PlayerPrefs.GetInt("para") >= moto3fiyat)
        {
            int bedel = (PlayerPrefs.GetInt("para")) - moto3fiyat;
            PlayerPrefs.SetInt("para", bedel);

            PlayerPrefs.SetInt("motor3", 1);
            PlayerPrefs.SetInt("aktifmotor", 3);
            motorkontrol();
            butonkontrol();

            ses.PlayOneShot(buton);

        }
        else
        {
            StoreButon();
        }

    }
    public void BUY_motor_5()
    {
        if (PlayerPrefs.GetInt("para") >= moto4fiyat)
        {
            int bedel = (PlayerPrefs.GetInt("para")) - moto4fiyat;
            PlayerPrefs.SetInt("para", bedel);

            PlayerPrefs.SetInt("motor4", 1);
            PlayerPrefs.SetInt("aktifmotor", 4);
            motorkontrol();
            butonkontrol();

            ses.PlayOneShot(buton);

        }
        else
        {
            StoreButon();
        }

    }
   

}
