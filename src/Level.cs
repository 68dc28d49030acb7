/*
 * Runs the level-result screen. Start reads the finished level's record from gd, raises its best
 * score if the current one beats it, and fills in the panel, the level and map digits, both score
 * rows, the hidden star slots and the Next/Retry layout. Stars appear one at a time: Update
 * reveals the first, and each call to starover reveals the next, with particles when the third of
 * three appears. Button releases on layer 8 retry, advance or go back to the menu, and the menu
 * button may open LevelMan's rating panel instead. Awake and OnDestroy show and release ads
 * through JNI calls on the current Android activity.
 */
using UnityEngine;
using System;

public class Level : MonoBehaviour
{
    /// <summary>
    /// Cloned once for each revealed star and placed 2 units lower on z than that star.
    /// </summary>
    public GameObject bomb;//爆炸效果

    private ManageData gd;
    private ManageData.LevlelData ld;
    private GameObject MainCam;
    private SplashScreen sps;
    private Sound sd;
    /// <summary>
    /// One-shot flag that makes Update reveal the first star only once, on the first frame with
    /// exactly one MainCamera-tagged object.
    /// </summary>
    private bool bStart;
    private bool bLeaveFade;

    private GameObject ObjBg;
    private LevelMan levman;//级数管理对象 用于打开表列
    //--------Android-----------------------------
    private IntPtr obj_Activity;
    /// <summary>
    /// Activity class handle found by InitAndroidCall; each ad helper makes its call only when
    /// obj_Activity is an instance of this class.
    /// </summary>
    private IntPtr cls_OurAppNameActivityClass;
    //================================

    RaycastHit hitt = new RaycastHit();

    //------------------------------

    int StarIndex = 1;

    /// <summary>
    /// Holds LevStar1..3, which DisableStar fills and hides during Start. StarIndex counts the
    /// stars already shown and starts at 1 for the one Update reveals.
    /// </summary>
    GameObject[] gostararray = new GameObject[3];

    public delegate void MouseDownObj(GameObject Src, int MessageID, Vector3 pos);

    public event MouseDownObj MouseMes;

    /// <summary>
    /// Forwards to MouseMes only when a handler is attached; Update sends message id 1 on every
    /// frame the button is held.
    /// </summary>
    public void OnMouseMes(GameObject Src, int MessageID, Vector3 pos)
    {
        if (MouseMes != null)
        {
            this.MouseMes(Src, MessageID, pos);
        }
    }
    // Use this for initialization
    void Awake()
    {
        // The thread attach and handle lookup must come before the ad calls, because those calls
        // read obj_Activity and cls_OurAppNameActivityClass.
        AndroidJNI.AttachCurrentThread();
        InitAndroidCall();
        
        CallAdDisplay(2);      
        CallFullAd();
    }
    void Start()
    {
        GameObject obj = GameObject.Find("MapData");
        gd = (ManageData)obj.GetComponent(typeof(ManageData));
        MainCam = GameObject.Find("Main Camera");

        sps = (SplashScreen)MainCam.GetComponent(typeof(SplashScreen));
        levman = (LevelMan)MainCam.GetComponent(typeof(LevelMan));

        // ld is the record of the level just played, picked by the current map and level.
        ld = gd.Map[gd.CurrentMap].LD[gd.CurrentLevel];

        // Raised before DisplayBestScore runs, so a new record shows on this screen at once.
        if (ld.CurrentScore > ld.BestScore)
        {
            ld.BestScore = ld.CurrentScore;
        }
        DisplayPanel();
        DisplayButton();
        DisplayLevel();
        // Must run while LevStar1..3 are still active, because GameObject.Find only returns active
        // objects; the stars are cached first and then hidden.
        DisableStar();
        DisplayBestScore();
        DisplayCurrentScore();


        obj = GameObject.Find("ManSound");
        sd = (Sound)obj.GetComponent(typeof(Sound));

        if (!sd.isPlaying("LevelCompelte"))
        {
            sd.PlaySource("LevelCompelte", false, (int)AudioType.SoundList);
        }

        ObjBg = GameObject.Find("bg");
    }

    void OnDestroy()
    {
        CallFreeFullAd();
        CallAdClose();
    }

    void InitAndroidCall()
    {
        // Reads the static UnityPlayer.currentActivity field through JNI, then loads the activity
        // class that every later call checks against.
        IntPtr cls = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");

        IntPtr fieldID = AndroidJNI.GetStaticFieldID(cls, "currentActivity", "Landroid/app/Activity;");

        obj_Activity = AndroidJNI.GetStaticObjectField(cls, fieldID);

        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");
    }

    void CallFullAd()
    {
        // Method ids are looked up on every call; "()V" means no arguments and no return value.
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "adInterstitialInit", "()V");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, mid, jv);
        }
    }

    void CallFreeFullAd()
    {
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "adInterstitialFree", "()V");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, mid, jv);
        }
    }
    void CallAdDisplay(int pos)
    {
        // "(I)V" takes one int, passed as jv[0].i, here the ad position.
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartAd", "(I)V");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];
            jv[0].i = pos;
            AndroidJNI.CallVoidMethod(obj_Activity, mid, jv);
        }
    }

    void CallAdClose()
    {
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "EndAd", "()V");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];

            AndroidJNI.CallVoidMethod(obj_Activity, mid, jv);
        }
    }

    //================================

    bool ShowRateDlg()
    {
        bool ret = false;
        // "(I)Z" takes an int and returns a Java boolean; if the type check fails the method
        // returns false without making the call.
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];
            jv[0].i = 10000;
            ret = AndroidJNI.CallBooleanMethod(obj_Activity, mid, jv);

        }
        return ret;
    }



    /// <summary>
    /// Reveals the next star. StarIndex counts stars already shown; with 3 stars earned, calls two
    /// and three reveal stars 2 and 3.
    /// </summary>
    public void starover()
    {
        // Trace with ld.CurrentStar = 2: Update shows star 1, the first call raises StarIndex to 2
        // and reveals star 2, and the second raises it to 3 and reveals nothing, which opens the
        // input gate in Update.
        StarIndex++;
        if (StarIndex <= ld.CurrentStar)
        {
            gostararray[StarIndex - 1].active = true;
            exSpriteAnimation exsa = (exSpriteAnimation)gostararray[StarIndex - 1].GetComponent(typeof(exSpriteAnimation));
            exsa.PlayDefault();
            GameObject gobomb = Instantiate(bomb) as GameObject;
            gobomb.transform.position = new Vector3(gostararray[StarIndex - 1].transform.position.x, gostararray[StarIndex - 1].transform.position.y, gostararray[StarIndex - 1].transform.position.z - 2);
            sd.PlaySource("star", false, (int)AudioType.SoundList);
        }
        // Only the call that reveals the third of three stars starts the four particle emitters
        // and the ShotPs sound.
        if (StarIndex == 3 && ld.CurrentStar == 3)
        {

            GameObject protemp = GameObject.Find("Particle System Left");
            ParticleEmitter proemit = (ParticleEmitter)protemp.GetComponent(typeof(ParticleEmitter));

            proemit.emit = true;

            protemp = GameObject.Find("Particle System Right B2");
            proemit = (ParticleEmitter)protemp.GetComponent(typeof(ParticleEmitter));
            proemit.emit = true;

            protemp = GameObject.Find("Particle System Right B1");
            proemit = (ParticleEmitter)protemp.GetComponent(typeof(ParticleEmitter));
            proemit.emit = true;
            protemp = GameObject.Find("Particle System Right B21");
            proemit = (ParticleEmitter)protemp.GetComponent(typeof(ParticleEmitter));
            proemit.emit = true;

            sd.PlaySource("ShotPs", false, (int)AudioType.SoundList);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!bStart && GameObject.FindGameObjectsWithTag("MainCamera").Length == 1)
        {

            bStart = true;
            // With zero stars nothing is revealed here, and StarIndex (1) is already above
            // ld.CurrentStar, so input is live at once.
            if (ld.CurrentStar > 0)
            {
                gostararray[0].active = true;
                exSpriteAnimation exsa = (exSpriteAnimation)gostararray[0].GetComponent(typeof(exSpriteAnimation));
                exsa.PlayDefault();
                GameObject gobomb = Instantiate(bomb) as GameObject;
                gobomb.transform.position = new Vector3(gostararray[0].transform.position.x, gostararray[0].transform.position.y, gostararray[0].transform.position.z - 2);
                sd.PlaySource("star", false, (int)AudioType.SoundList);
            }

        }

        // Buttons stay inert until every earned star is shown; starover must advance StarIndex
        // past ld.CurrentStar or input is never read here.
        if (StarIndex <= ld.CurrentStar)
        {
            return;
        }

        // state 1 means LevelMan's rating panel is showing and reading its own Yes/No input, so
        // this screen does nothing.
        if (levman.state == 1)
        {
            return;
        }




        // The LevMenu branch moves bg to z 120 when it opens the rating panel; once the panel
        // closes and this point is reached again, bg goes back to z 800.
        if (ObjBg.transform.position.z != 800)
        {
            ObjBg.transform.position = new Vector3(ObjBg.transform.position.x, ObjBg.transform.position.y, 800);
        }

        //检测鼠标在按下 与按起的状态切换 动画
        if (Input.GetMouseButton(0))
        {
            Ray ray = MainCam.camera.ScreenPointToRay(Input.mousePosition);
            // Mask 1 << 8 limits hits to layer 8, and a miss leaves hitt.transform null.
            Physics.Raycast(ray, out hitt, float.PositiveInfinity, 1 << 8);
            if (null != hitt.transform)
            {
                OnMouseMes(hitt.transform.gameObject, 1, hitt.point);

            }
            else
            {
                OnMouseMes(null, 1, hitt.point);
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            Ray ray = MainCam.camera.ScreenPointToRay(Input.mousePosition);
            Physics.Raycast(ray, out hitt, float.PositiveInfinity, 1 << 8);

            if (null != hitt.transform)
            {


                if (hitt.transform.gameObject.name == "RetryButton")
                {
                    exSprite es = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
                    es.SetSprite(es.atlas, es.atlas.GetIndexByName("lcf_btn_retry_down"), false);

                    sd.StopPlay("start");
                    sps.levelToLoad = ld.LevelName;
                    sps.StartFade();
                }
                else if (hitt.transform.gameObject.name == "NextButton")
                {
                    // GetUnlockMap returns the first map index whose MapState is 1; only a result
                    // of 1 or 2 jumps to that next map's first level, while 0 or -1 falls through
                    // to the level-by-level path.
                    if (GetUnlockMap() > 0)
                    {
                        gd.CurrentMap++;
                        gd.CurrentLevel = 0;
                        Application.LoadLevel("biglevel");
                    }
                    else
                    {
                        // Levels run from 0 to 11. For example, level 10 reads LD[11], and then
                        // CurrentLevel becomes 11. The record is read before the increment.
                        if (gd.CurrentLevel <= 10)
                        {
                            sd.StopPlay("start");
                            exSprite es = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
                            es.SetSprite(es.atlas, es.atlas.GetIndexByName("lcf_btn_next_down"), false);
                            ManageData.LevlelData ld1 = gd.Map[gd.CurrentMap].LD[gd.CurrentLevel + 1];
                            gd.CurrentLevel++;
                            sps.levelToLoad = ld1.LevelName;
                            sps.StartFade();
                        }
                        else//过关
                        {

                            exSprite es = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
                            es.SetSprite(es.atlas, es.atlas.GetIndexByName("lcf_btn_next_down"), false);
                        
                            // After the last level, maps 0 and 1 advance to the next map's level 0
                            // through biglevel, and map 2 goes back to smalllevel.
                            if (gd.CurrentMap <= 1)
                            {
                                gd.CurrentMap++;
                                gd.CurrentLevel = 0;
                                Application.LoadLevel("biglevel");

                            }
                            else
                            {
                                Application.LoadLevel("smalllevel");
                            }

                        }
                    }
                }
                else if (hitt.transform.gameObject.name == "LevMenu")
                {
                    bool bshow = false;
                    // If Start's lookup left levman null, it is fetched again here.
                    if (levman == null)
                    {
                        levman = (LevelMan)MainCam.GetComponent(typeof(LevelMan));
                    }
                    if (levman != null)
                    {
                        // The panel opens only while gd.bRate is 0, and only when RateCount is a
                        // multiple of 4: counts 0, 4 and 8 open it, counts 1 to 3 do not.
                        // RateCount goes up on every press.
                        if (gd.bRate == 0 && gd.RateCount % 4 == 0)
                        {
                            ObjBg.transform.position = new Vector3(ObjBg.transform.position.x, ObjBg.transform.position.y, 120);
                            levman.Deactivelevel();
                            bshow = true;
                        }
                        gd.RateCount++;
                        exSprite es = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
                        es.SetSprite(es.atlas, es.atlas.GetIndexByName("lcf_btn_menu_up"), false);
                    }

                    // If the panel opened, the scene stays and the button shows its up sprite;
                    // otherwise the menu scene loads.
                    if (bshow == false)
                    {
                        exSprite es = (exSprite)hitt.transform.gameObject.GetComponent(typeof(exSprite));
                        es.SetSprite(es.atlas, es.atlas.GetIndexByName("lcf_btn_menu_down"), false);
                        Application.LoadLevel("smalllevel");
                    }
                }
            }
        }
    }


    int GetUnlockMap()
    {
        // Scans maps 0 to 2 and returns -1 when none has MapState 1.
        for (int i = 0; i < 3; i++)
        {
            if (gd.Map[i].MapState == 1)
            {
                return i;
            }
        }
        return -1;
    }


    void DisplayPanel()
    {
        // A level with zero stars switches the result panel to its failed sprite.
        if(ld.CurrentStar == 0){
            GameObject obj = GameObject.Find("LevPanel");
            exSprite es = (exSprite)obj.GetComponent(typeof(exSprite));
            es.SetSprite(es.atlas, es.atlas.GetIndexByName("lcf_panel_failed"), false);		
        }
    }

    void DisplayLevel()
    {
        // D2 pads the number to two digits, so level index 4 shows as "05": LevNum1 gets nums1_0
        // and LevNum2 gets nums1_5.
        string strlev = string.Format("{0:D2}", gd.CurrentLevel + 1);
        int i;
        for (i = 0; i < strlev.Length; i++)
        {

            GameObject goleval = GameObject.Find("LevNum" + (i + 1));


            exSprite es = (exSprite)goleval.GetComponent(typeof(exSprite));

            es.SetSprite(es.atlas, es.atlas.GetIndexByName("nums1_" + strlev.Substring(i, 1)), false);
        }

        GameObject gomap = GameObject.Find("LevMNum");


        exSprite es1 = (exSprite)gomap.GetComponent(typeof(exSprite));

        // The map is one digit sprite; map index 0 shows nums1_1.
        es1.SetSprite(es1.atlas, es1.atlas.GetIndexByName("nums1_" + (gd.CurrentMap + 1)), false);
    }

    void DisableStar()
    {
        gostararray[0] = GameObject.Find("LevStar1");
        gostararray[1] = GameObject.Find("LevStar2");
        gostararray[2] = GameObject.Find("LevStar3");

        gostararray[0].active = false;
        gostararray[1].active = false;
        gostararray[2].active = false;


    }

    void DisplayBestScore()
    {
        // Digits fill LevBNum1..4 from left to right and unused slots are hidden: a best score of
        // 375 fills three slots and hides LevBNum4. Digits past the fourth have no slot.
        string strBestScore = "" + ld.BestScore;
        int i;
        for (i = 0; i < 4; i++)
        {
            GameObject goleval = GameObject.Find("LevBNum" + (i + 1));
            exSprite es = (exSprite)goleval.GetComponent(typeof(exSprite));
            if (strBestScore.Length > i)
            {
                es.SetSprite(es.atlas, es.atlas.GetIndexByName("nums2_" + strBestScore.Substring(i, 1)), false);
            }
            else
            {
                goleval.active = false;
            }
        }
    }

    void DisplayCurrentScore()
    {

        // Same digit layout as DisplayBestScore, on the LevSNum1..4 slots.
        string strCurrentScore = "" + ld.CurrentScore;
        int i;
        for (i = 0; i < 4; i++)
        {
            GameObject goleval = GameObject.Find("LevSNum" + (i + 1));
            exSprite es = (exSprite)goleval.GetComponent(typeof(exSprite));
            if (strCurrentScore.Length > i)
            {
                es.SetSprite(es.atlas, es.atlas.GetIndexByName("nums2_" + strCurrentScore.Substring(i, 1)), false);
            }
            else
            {
                goleval.active = false;
            }



        }
    }

    void DisplayButton()
    {
        int lockstate = 0;
        // There are twelve levels per map and three maps. The next target is level+1 in this map,
        // otherwise level 0 of the next map; after map 2's last level, lockstate stays 1 and Next
        // is kept.
        if (gd.CurrentLevel + 1 < 12)
        {
            if (gd.Map[gd.CurrentMap].LD[gd.CurrentLevel + 1].State == 0)
            {
                lockstate = 0;
            }
            else
            {
                lockstate = 1;
            }
        }
        else
        {
            if (gd.CurrentMap + 1 < 3)
            {
                if (gd.Map[gd.CurrentMap + 1].LD[0].State == 0)
                {
                    lockstate = 0;
                }
                else
                {
                    lockstate = 1;
                }
            }
            else
            {
                lockstate = 1;
            }

        }


        // lockstate 0 means the next target has State 0; Next is then hidden and Retry moves to x
        // 0.
        if (lockstate == 0)
        {
            GameObject goele = GameObject.Find("NextButton");
            goele.active = false;
            goele = GameObject.Find("RetryButton");
            goele.transform.position = new Vector3(0, goele.transform.position.y, goele.transform.position.z);

        }
    }

}
