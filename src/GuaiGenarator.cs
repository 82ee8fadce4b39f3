/*
 * Spawns one of three enemy prefabs at its position, offset in x by -0.5 to 0.5 in 0.1 steps,
 * whenever countdown CD runs out, and each spawn sets the next countdown. Levels 1 to 4 use fixed
 * spawn mixes, later levels a weighted random mix. The countdown pauses while the game is
 * suspended or the tutorial shows. Intervals shrink inside a window of GameControl.gTime that
 * starts 10 earlier on levels divisible by 100.
 */
using UnityEngine;

public class GuaiGenarator : MonoBehaviour {
	[SerializeField]
	GameObject guai1;		//游鬼
	
	[SerializeField]
	GameObject guai2;		//双头哞哞

	[SerializeField]
	GameObject guai3;		//火炮鬼

	private float baseCDTime;
	float CD;

	bool isSpecial;

	public float delay=0f;
	
	// Use this for initialization
	void Start ()
	{
		// Base interval shrinks slowly with level: curLevel 101 gives 12-0.1*10=11 seconds.
		baseCDTime=12f-0.1f*Mathf.Sqrt(PublicData.curLevel-1);
		// First spawn after delay plus 0.5 to 1.4 s, since the integer Range excludes 15.
		CD=delay+UnityEngine.Random.Range(5,15)/10f;
		//设定前4关特殊刷怪
		if(PublicData.curLevel<5)
		{
			isSpecial=true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(!PublicData.isGameSus && !PublicData.isShowingTutorial)
		{
			if(CD>0f)
			{
				CD-=Time.deltaTime;
			}
			else
			{
				if(isSpecial)
				{
					switch(PublicData.curLevel)
					{
					case 1:
						CreateGuai1();
						break;
					case 2:
						CreateGuai2();
						break;
					case 3:
						CreateGuai3();
						break;
					case 4:
						CreateGuai4();
						break;
					}
				}
				else
				{
					CreateGuai();
				}
			}
		}
	}

	void CreateGuai()
	{
		// Range(1,61) yields 1–60: 51–60 (1/6) spawns guai3, 31–50 (1/3) guai1, 1–30 (1/2) guai2.
		int randomNum=UnityEngine.Random.Range(1,61);
		int guaiTyp;
		if(randomNum>50)
		{
			guaiTyp=3;
		}
		else if(randomNum>30)
		{
			guaiTyp=1;
		}
		else
		{
			guaiTyp=2;
		}
		
		switch(guaiTyp)
		{
		case 1:
			Instantiate(guai1,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		case 2:
			Instantiate(guai2,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		case 3:
			Instantiate(guai3,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		}
		
		// Next interval is baseCDTime ±4.5 s, scaled by 0.35 inside the window; base 11 gives
		// 6.5–15.5 s outside and about 2.3–5.4 s inside.
		if(PublicData.curLevel%100==0)
		{
			if(GameControl.gTime>52 && GameControl.gTime<75)
			{
				CD=0.35f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
			else
			{
				CD=baseCDTime+UnityEngine.Random.Range(-45,46)/10f;
			}
		}
		else
		{
			if(GameControl.gTime>62 && GameControl.gTime<85)
			{
				CD=0.35f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
			else
			{
				CD=baseCDTime+UnityEngine.Random.Range(-45,46)/10f;
			}
		}
	}

	void CreateGuai1()
	{
		// Level 1 spawns only guai2, with intervals 1.2 times the base outside the window.
		Instantiate(guai2,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
		
		if(PublicData.curLevel%100==0)
		{
			if(GameControl.gTime>52 && GameControl.gTime<75)
			{
				// Inside the window the jitter is only ±1.5 s, divided by 30.
				CD=0.42000002f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=1.2f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
		else
		{
			if(GameControl.gTime>62 && GameControl.gTime<85)
			{
				CD=0.42000002f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=1.2f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
	}
	void CreateGuai2()
	{
		// Level 2 also spawns only guai2, with the plain base interval outside the window and 0.35
		// inside.
		Instantiate(guai2,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
		
		if(PublicData.curLevel%100==0)
		{
			if(GameControl.gTime>52 && GameControl.gTime<75)
			{
				CD=0.35f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=1f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
		else
		{
			if(GameControl.gTime>62 && GameControl.gTime<85)
			{
				CD=0.35f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=1f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
	}
	void CreateGuai3()
	{
		// Range(1,51): 31–50 (40%) spawns guai1, 1–30 (60%) guai2.
		int randomNum=UnityEngine.Random.Range(1,51);
		int guaiTyp;
		if(randomNum>30)
		{
			guaiTyp=1;
		}
		else
		{
			guaiTyp=2;
		}
		
		switch(guaiTyp)
		{
		case 1:
			Instantiate(guai1,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		case 2:
			Instantiate(guai2,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		}
		
		if(PublicData.curLevel%100==0)
		{
			if(GameControl.gTime>52 && GameControl.gTime<75)
			{
				CD=0.35f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=1f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
		else
		{
			if(GameControl.gTime>62 && GameControl.gTime<85)
			{
				CD=0.35f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=1f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
	}
	void CreateGuai4()
	{
		// 41–50 gives guai1 and 31–40 guai3, 20% each; 1–30 gives guai2, 60%.
		int randomNum=UnityEngine.Random.Range(1,51);
		int guaiTyp;
		if(randomNum>40)
		{
			guaiTyp=1;
		}
		else if(randomNum>30)
		{
			guaiTyp=3;
		}
		else
		{
			guaiTyp=2;
		}
		
		switch(guaiTyp)
		{
		case 1:
			Instantiate(guai1,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		case 2:
			Instantiate(guai2,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		case 3:
			Instantiate(guai3,this.transform.position+new Vector3(UnityEngine.Random.Range(-5,6)/10f,0,0),Quaternion.identity);
			break;
		}
		
		// Level 4 uses a narrower window ending at 75 (65 on multiples of 100), a 0.28 factor
		// inside and 0.8 outside.
		if(PublicData.curLevel%100==0)
		{
			if(GameControl.gTime>52 && GameControl.gTime<65)
			{
				CD=0.28f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=0.8f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}
		else
		{
			if(GameControl.gTime>62 && GameControl.gTime<75)
			{
				CD=0.28f*(baseCDTime+UnityEngine.Random.Range(-45,46)/30f);
			}
			else
			{
				CD=0.8f*(baseCDTime+UnityEngine.Random.Range(-45,46)/10f);
			}
		}

	}
}
