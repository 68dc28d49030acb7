/*
 * Drives one button on the level-select grid. Start picks its record from gd using the
 * inspector-set level and the current map, caches sprite indices for its normal, pressed and
 * locked looks and for 0 to 3 stars, subscribes to RecvTouch, then applies the stored state and
 * star count. Presses animate unlocked buttons, play the lock animation on locked ones, and a
 * message 100 on an unlocked button starts that level.
 */
using UnityEngine;


public class LevelCheck : MonoBehaviour
{
    public string NormalName;
    public string ClickName;
    public string LockName;
    public int level;
    public int map;
    /// <summary>
    /// Four names indexed by star count 0 to 3, turned into starIndex entries in Start.
    /// </summary>
    public string[] starName = new string[4];
    private ManageData.LevlelData Ld;
    private int NormalIndex;
    private int ClickIndex;
    private int LockIndex;
    private exSprite LevelSprite;
    private exSprite StarSprite;
    private RecvTouch rt;
    private SplashScreen sps;
    private ManageData gd;
    private Sound sd;
    private int[] starIndex = new int[4];

    // Use this for initialization
    void Start()
    {
        GameObject goele = GameObject.Find("MapData");
        gd = (ManageData)goele.GetComponent(typeof(ManageData));
        // The inspector value of map is overwritten here, so only level chooses which record of
        // the current map is used.
        map = gd.CurrentMap;
        Ld = gd.Map[map].LD[level];

        goele = GameObject.Find("Main Camera");
        sps = (SplashScreen)goele.GetComponent(typeof(SplashScreen));
        goele = GameObject.Find("ManSound");
        sd = (Sound)goele.GetComponent(typeof(Sound));

        LevelSprite = (exSprite)this.GetComponent(typeof(exSprite));

        NormalIndex = LevelSprite.atlas.GetIndexByName(NormalName);
        LockIndex = LevelSprite.atlas.GetIndexByName(LockName);
        ClickIndex = LevelSprite.atlas.GetIndexByName(ClickName);
        StarSprite = (exSprite)this.transform.Find("LevelRank").GetComponent(typeof(exSprite));

        for (int ii = 0; ii < 4; ii++)
        {
            starIndex[ii] = StarSprite.atlas.GetIndexByName(starName[ii]);

        }

        goele = GameObject.Find("RecvClick");
        rt = (RecvTouch)goele.GetComponent(typeof(RecvTouch));
        rt.JointMes += new RecvTouch.JointMessageObj(JointMessage);
        SetState(Ld.State);
        SetStar(Ld.Star);
    }

    public void JointMessage(GameObject src, int Mesid, Vector3 pos)//map中里的关卡
    {
        if (src == this.gameObject && Mesid == 100)
        {

            // Only State 1 starts a level. Map 0 level 0 loads the intro scene instead; otherwise
            // gd.CurrentLevel is set before the fade.
            if (Ld.State == 1)
            {
                LevelSprite.SetSprite(LevelSprite.atlas, ClickIndex, false);
                if (gd.CurrentMap == 0 && level == 0)
                {
                    Application.LoadLevel("intro");
                }
                else
                {
                    sd.StopPlay("start");
                    sps.levelToLoad = Ld.LevelName;
                    gd.CurrentLevel = level;
                    sps.StartFade();

                }

            }
        }
        else if (Mesid == (int)enMsg.MSG_CLICK1)
        {
            if (Ld.State == 1)
            {
                if (src == this.gameObject)
                {

                    // The sprite and click sound change only on a transition, so repeated press
                    // messages do not replay the sound.
                    if (LevelSprite.index != ClickIndex)
                    {
                        sd.PlaySource("button", false, (int)AudioType.SoundList);
                        LevelSprite.SetSprite(LevelSprite.atlas, ClickIndex, false);
                    }
                }
                else
                {
                    if (LevelSprite.index != NormalIndex)
                    {
                        LevelSprite.SetSprite(LevelSprite.atlas, NormalIndex, false);
                    }

                }
            }
            else if (Ld.State == 0 && src == this.gameObject)
            {
                // A locked button replays its LockAnimal animation when pressed, but not while the
                // animation is already playing.
                GameObject ani = this.transform.Find("LockAnimal").gameObject;

                if (ani != null)
                {
                    exSpriteAnimation exsa = (exSpriteAnimation)ani.GetComponent(typeof(exSpriteAnimation));
                    if (!exsa.IsPlaying(""))
                    {
                        exsa.PlayDefault();
                    }
                }
            }


        }



    }


    public void SetStar(int starcount)
    {
        // Counts outside 0 to 3 leave the star sprite as it is.
        if (starcount >= 0 && starcount <= 3)
        {
            StarSprite.SetSprite(StarSprite.atlas, starIndex[starcount], false);
        }
    }
    public void SetState(int state)
    {
        // States 1 and 2 also hide the lock animation, and any other value changes nothing;
        // JointMessage only responds to states 1 and 0.
        if (state == 0)
        {
            LevelSprite.SetSprite(LevelSprite.atlas, LockIndex, false);
        }
        else if (state == 1)
        {
            LevelSprite.SetSprite(LevelSprite.atlas, NormalIndex, false);
            GameObject ani = this.transform.Find("LockAnimal").gameObject;
            if (ani != null)
            {
                ani.active = false;
            }
        }
        else if (state == 2)
        {
            LevelSprite.SetSprite(LevelSprite.atlas, ClickIndex, false);
            GameObject ani = this.transform.Find("LockAnimal").gameObject;
            if (ani != null)
            {
                ani.active = false;
            }
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
