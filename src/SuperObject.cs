using UnityEngine;

/// <summary>
/// Base of the tappable level objects: listens to Click's messages and hands a tap on itself to
/// DealMessage100, and message 1 or 2 from a paired source to DealMessage1 or DealMessage2.
/// </summary>
public class SuperObject : MonoBehaviour {
	
	public Click cks;
	/// <summary>
	/// Ids this object sends when tapped; 0 leaves a slot unused.
	/// </summary>
	public int[] MesArray=new int[5];
	public int[] MesidArray=new int[5];
	public GameObject[] SrcOjbArray=new GameObject[5];
	
	// Use this for initialization
	void Start () {
		InitMes();
	}
	
	public void InitMes()
	{
		GameObject main=GameObject.Find("Main Camera");
		cks=(Click)main.GetComponent(typeof(Click));
		cks.JointMes+=new Click.JointMessageObj(JointMessage);
	}
	
	public void JointMessage(GameObject src,int Mesid,Vector3 pos)
	{
		if(src==gameObject&&Mesid==100)
		{
			DealMessage100(pos);
			return;
		}
		// A slot acts only when both its source and its id match, as in FoodScr.
		for(int i=0;i<5;i++)
		{
			if(SrcOjbArray[i]!=null&&SrcOjbArray[i]==src&&Mesid==MesidArray[i])
			{
				if(Mesid==1)
					DealMessage1();
				else if(Mesid==2)
					DealMessage2();
			}
		}
	}
	
	public virtual void DealMessage100(Vector3 pos)
	{
	}
	public virtual void DealMessage1()
	{
	}
	public virtual void DealMessage2()
	{
	}
}
