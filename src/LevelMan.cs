/*
 * Runs the rating panel on the result screen. Start hides the RateMan tree and asks for a game ad
 * through JNI. Level's menu button calls Deactivelevel, which shows the panel and sets state to 1,
 * and Level.Update ignores its own input while state is 1. Update then reads only the panel:
 * holding enlarges the Yes or No button under the pointer, and a release on Yes opens the rate
 * dialog and sets gd.bRate; either button hides the panel and sets state back to 0.
 */
using UnityEngine;
using System;

public class LevelMan : MonoBehaviour
{

    private GameObject RateObj;
    private GameObject LevelObj;
    private GameObject ButYes;
    private GameObject ButNo;

    /// <summary>
    /// 0 while the panel is hidden and 1 while it is showing; Level.Update reads this value.
    /// </summary>
    public int state = 0;


    private ManageData gd;
    private Sound sd;

    RaycastHit hitt = new RaycastHit();



    private IntPtr obj_Activity;
    private IntPtr cls_OurAppNameActivityClass;

    // Use this for initialization
    void Awake()
    {
        // The JNI handles must be ready before Start calls CallGameAd.
        AndroidJNI.AttachCurrentThread();
        InitAndroidCall();
    }

    void InitAndroidCall()
    {
        IntPtr cls = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");

        IntPtr fieldID = AndroidJNI.GetStaticFieldID(cls, "currentActivity", "Landroid/app/Activity;");

        obj_Activity = AndroidJNI.GetStaticObjectField(cls, fieldID);

        cls_OurAppNameActivityClass = AndroidJNI.FindClass("com/eltania/phisics/dino/Action_DinoActivity");

    }

    void CallGameAd()
    {
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartGameAd", "()V");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];
            AndroidJNI.CallVoidMethod(obj_Activity, mid, jv);
        }
    }

    bool ShowRateDlg()
    {
        bool ret = false;
        IntPtr mid = AndroidJNI.GetMethodID(cls_OurAppNameActivityClass, "StartRateDlg", "(I)Z");

        if (AndroidJNI.IsInstanceOf(obj_Activity, cls_OurAppNameActivityClass))
        {
            jvalue[] jv = new jvalue[1];
            jv[0].i = 10000;
            ret = AndroidJNI.CallBooleanMethod(obj_Activity, mid, jv);

        }
        return ret;
    }


    void Start()
    {
        // The buttons are found before the panel is hidden, because GameObject.Find skips inactive
        // objects.
        RateObj = GameObject.Find("RateMan");
        ButYes = GameObject.Find("ButtonYes");
        ButNo = GameObject.Find("ButtonNO");




        ChangeChildrenActive(RateObj, false);


        LevelObj = GameObject.Find("Level");
        GameObject goele = GameObject.Find("MapData");
        gd = (ManageData)goele.GetComponent(typeof(ManageData));
        goele = GameObject.Find("ManSound");
        sd = (Sound)goele.GetComponent(typeof(Sound));
        CallGameAd();
    }


    void ChangeChildrenActive(GameObject parent, bool bActive)
    {
        // Depth first: each child's subtree is set before the child itself, and the parent is set
        // last.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            ChangeChildrenActive(parent.transform.GetChild(i).gameObject, bActive);
            parent.transform.GetChild(i).gameObject.active = bActive;
        }
        parent.active = bActive;
    }

    // Update is called once per frame
    void Update()
    {
        if (state == 1)
        {
            //检测鼠标在按下 与按起的状态切换 动画
            if (Input.GetMouseButton(0))
            {
                // camera is the Camera on this object, and the mask 1 << 8 limits hits to layer 8.
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitt, float.PositiveInfinity, 1 << 8);
                if (null != hitt.transform)
                {
                    if (hitt.transform.gameObject.name == "ButtonYes")
                    {
                        // The sound plays only when the scale changes, that is on first entering
                        // the button and not on every held frame.
                        if (ScaleButton(hitt.transform.gameObject, 1.1f))
                        {
                            sd.PlaySource("button", false, (int)AudioType.SoundList);
                        }
                        ScaleButton(ButNo, 1.0f);
                    }
                    else if (hitt.transform.gameObject.name == "ButtonNO")
                    {
                        if (ScaleButton(hitt.transform.gameObject, 1.1f))
                        {
                            sd.PlaySource("button", false, (int)AudioType.SoundList);
                        }
                        ScaleButton(ButYes, 1.0f);


                    }
                }
                else
                {
                    ScaleButton(ButNo, 1.0f);
                    ScaleButton(ButYes, 1.0f);
                }

            }
            else if (Input.GetMouseButtonUp(0))
            {
                Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                Physics.Raycast(ray, out hitt, float.PositiveInfinity, 1 << 8);

                if (null != hitt.transform)
                {
                    if (hitt.transform.gameObject.name == "ButtonYes")
                    {
                        ShowRateDlg();
                        // Setting bRate to 1 stops Level's menu button from opening the panel
                        // again.
                        gd.bRate = 1;
                        ChangeChildrenActive(RateObj, false);
                        state = 0;

                    }
                    else if (hitt.transform.gameObject.name == "ButtonNO")
                    {
                        // No only hides the panel; Level's RateCount check can open it again after
                        // later menu presses.
                        ChangeChildrenActive(RateObj, false);
                        state = 0;

                    }
                }
                // Both buttons go back to normal size on any release, whether it hit something or
                // not.
                ScaleButton(ButNo, 1.0f);
                ScaleButton(ButYes, 1.0f);
            }
        }
    }

    public void Deactivelevel()
    {
        ChangeChildrenActive(RateObj, true);
        state = 1;
    }

    bool ScaleButton(GameObject obj, float scale)
    {
        // Only x is compared; new Vector3(scale, scale) sets x and y and makes z 0. The return
        // value tells whether the scale changed.
        if (obj.transform.localScale.x != scale)
        {
            obj.transform.localScale = new Vector3(scale, scale);
            return true;
        }
        return false;

    }
}
