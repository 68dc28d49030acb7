/*
 * Back button on a level-select screen. It subscribes to RecvClick's RecvTouch events and starts
 * the looping start sound if it is not already playing. A message 100 on itself loads biglevel.
 */
using UnityEngine;

public class LevelBack : MonoBehaviour
{
    private SplashScreen sps;
    private Sound sd;

    // Use this for initialization
    void Start()
    {
        GameObject goele = GameObject.Find("RecvClick");
        RecvTouch rt = (RecvTouch)goele.GetComponent(typeof(RecvTouch));
        rt.JointMes += new RecvTouch.JointMessageObj(JointMessage);

        goele = GameObject.Find("Main Camera");
        sps = (SplashScreen)goele.GetComponent(typeof(SplashScreen));
        goele = GameObject.Find("ManSound");
        sd = (Sound)goele.GetComponent(typeof(Sound));


        if (!sd.isPlaying("start"))
        {
            sd.PlaySource("start", true, 2);
        }



    }

    // Update is called once per frame
    void Update()
    {
    }

    public void JointMessage(GameObject src, int Mesid, Vector3 pos)
    {
        if (src == this.gameObject && Mesid == 100)
        {


            exSprite es = (exSprite)src.GetComponent(typeof(exSprite));
            es.SetSprite(es.atlas, es.atlas.GetIndexByName("ms_btn_back_down"), false);
            Application.LoadLevel("biglevel");

        }
        else if (Mesid == (int)enMsg.MSG_CLICK1)
        {
            if (src == this.gameObject)
            {

                exSprite es = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
                int Cindex = es.atlas.GetIndexByName("ms_btn_back_down");
                // The click sound plays only when the sprite actually changes, so repeated press
                // messages stay silent; a press anywhere else puts back the up sprite.
                if (es.index != Cindex)
                {
                    sd.PlaySource("button", false, (int)AudioType.SoundList);
                    es.SetSprite(es.atlas, Cindex, false);
                }
            }
            else
            {
                exSprite es = (exSprite)this.gameObject.GetComponent(typeof(exSprite));
                int Nindex = es.atlas.GetIndexByName("ms_btn_back_up");
                if (es.index != Nindex)
                {
                    es.SetSprite(es.atlas, Nindex, false);
                }

            }
        }
    }
}
