/*
 * Drives the tutorial as a stage machine held in the static curStage. Eight seconds after Start,
 * it polls for a central elemental and shows hint 0 with hand1 (stage 1). Later, while isCheck is
 * set, it scans for a vertical group and shows hint 2 with hand2 (stage 3). Stages end on the
 * static elementalCount and skillCount, which this class only resets, or on GameControl.gTime.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour {
	
	// Use this for initialization
	[SerializeField] private UILabel hintL;
	[SerializeField] private TweenScale hintLTw;
	[SerializeField] private GameObject hintBack;
	[SerializeField] private GameObject hand1,hand2,endHand;
	private Vector3 handPo1,handPo2;
	public static int elementalCount=0;
	public static int skillCount=0;
	[SerializeField] private Transform handT1;
	[SerializeField] private Transform handT2;
	public static int curStage;
	private BetterList<float> elePos=new BetterList<float>();
	void Start () {
		this.Invoke("ShowTutorial1",8);
	}
	private bool isCheck;
	private bool isHurry;
	private int handHint;
	void Awake () 
	{
		Debug.Log("load tutorial complete");
	}
	// Update is called once per frame
	void Update () {
		// Before gTime 52, this rescans every frame through ShowTutorial2, which clears isCheck
		// once a group is found.
		if(isCheck)
		{
			if(GameControl.gTime<52)
			{
				this.ShowTutorial2();
			}
			if(GameControl.gTime>0)
			{
				if(!isHurry)
				{
					isHurry=true;
				}
			}
		}
		if(curStage==1)
		{
			// A first count hides the hand and backdrop but stays in stage 1. Only elementalCount
			// above 5 or gTime above 15 advances to stage 2 and starts checking three seconds
			// later.
			if(elementalCount==1||skillCount==1)
			{
				hintBack.SetActive(false);
				hand1.SetActive(false);
				PublicData.isShowingTutorial=false;
			}
			else if(elementalCount>5||GameControl.gTime>15)
			{
				this.RemoveHint();
				Invoke("ShowHint1",1);
				curStage=2;
				Invoke("StartCheck",3);
			}
		}
		if(curStage==3)
		{
			// One elemental with no spell hides the hint and re-enables checking, so a group found
			// later shows hint 2 again and resets both counts.
			if(elementalCount==1&&skillCount==0&&GameControl.gTime<52)
			{
				if(!isCheck)
				{
					hintBack.SetActive(false);
					hand2.SetActive(false);
					PublicData.isShowingTutorial=false;
					isCheck=true;
				}
			}
			else if(skillCount==1||(GameControl.gTime>52&&GameControl.gTime<56))
			{
				isCheck=false;
				hintBack.SetActive(false);
				hand2.SetActive(false);
				PublicData.isShowingTutorial=false;
				// Setting skillCount to 2 stops it matching here again; reaching stage 4 then
				// needs more than 4 or gTime past 56.
				skillCount=2;
			}
			else if(skillCount>4||GameControl.gTime>56)
			{
				this.RemoveHint();
				Invoke("ShowHint3",1);
				curStage=4;
			}
		}
	}
	
	void ShowTutorial1()
	{
		if(ScanElemental1())
		{
			elementalCount=0;
			PublicData.isShowingTutorial=true;
			hintBack.SetActive(true);
			this.ShowHint(0);
			hand1.transform.position=handPo1;
			hand1.SetActive(true);
			curStage=1;
		}
		else{
			Invoke("ShowTutorial1",1);
		}
	}
	
	void StartCheck()
	{
		isCheck=true;
	}
	
	void ShowTutorial2()
	{
		if(this.ScanElemental2())
		{
			elementalCount=0;
			skillCount=0;
			PublicData.isShowingTutorial=true;
			hintBack.SetActive(true);
			this.ShowHint(2);
			hand2.transform.position=handPo2;
			hand2.SetActive(true);
			curStage=3;
			isCheck=false;
		}
	}
	
	bool ScanElemental1()
	{
		bool isFind=false;
		GameObject[] elementals=GameObject.FindGameObjectsWithTag("elemental");
		foreach(GameObject ele in elementals)
		{
			if(Mathf.Abs(ele.transform.position.x)<1)
			{
				if(ele.transform.position.y>-2)
				{
					handPo1=ele.transform.position;
					isFind=true;
					break;
				}
			}
		}
		return isFind;
	}
	
	bool ScanElemental2()
	{
		elePos.Clear();
		bool isFind=false;
		GameObject[] elementals=GameObject.FindGameObjectsWithTag("elemental");
		foreach(GameObject ele in elementals)
		{
			if(Mathf.Abs(ele.transform.position.x)<1)
			{
				elePos.Add(ele.transform.position.x);
			}
			// Once three x values are held, the first is compared with each later one and averaged
			// with every value within 0.15. Two matches form a group; one match is accepted only
			// when isHurry is set, and otherwise the pair is dropped. With 0 or 3+ matches, only
			// the first entry is dropped.
			while (elePos.size>2)
			{
				int eNum=0;
				int eIndex1=0;
				int eIndex2=0;
				for(int ei=1;ei<elePos.size;ei++)
				{
					if(Mathf.Abs(elePos[0]-elePos[ei])<0.15f)
					{
						eNum++;
						// Example: for 0.10, 0.20, 0.05, the first becomes 0.15 and then 0.10, so
						// hand2 goes to (0.10, -1.1).
						elePos[0]=(elePos[0]+elePos[ei])/2;
						if(eNum==1)
						{
							eIndex1=ei;
						}
						else if(eNum==2)
						{
							eIndex2=ei;
						}
					}
				}
				if(eNum==2)
				{
					isFind=true;
					handPo2=new Vector3(elePos[0],-1.1f,0);
					break;
				}
				else if(eNum==1)
				{
					if(isHurry)
					{
						isFind=true;
						handPo2=new Vector3(elePos[0],-1.1f,0);
						break;
					}
					else{
						elePos.RemoveAt(eIndex1);
						elePos.RemoveAt(0);
					}
				}
				else{
					elePos.RemoveAt(0);
				}
			}
		}
		return isFind;
	}
	
	void ShowHint(int t)
	{
		// Text is chosen by system language. Cases 1, 3 and 4 hide it after two seconds, and 3
		// also queues hint 4 at three seconds. Other values keep the old text but still play the
		// tween.
		switch(t)
		{
		case 0:
			if(Application.systemLanguage==SystemLanguage.Chinese)
			{
				hintL.text="点击元素球来射击";
			}
			else{
				hintL.text="Tap the Elemental to Shoot";
			}
			break;
		case 1:
			if(Application.systemLanguage==SystemLanguage.Chinese)
			{
				hintL.text="干的好！";
			}
			else{
				hintL.text="Nice Job!";
			}
			Invoke("RemoveHint",2);
			break;
		case 2:
			if(Application.systemLanguage==SystemLanguage.Chinese)
			{
				hintL.text="向上或者向下同时划到多个元素来施放技能";
			}
			else{
				hintL.text="Swipe and Release Quickly to Cast Different Spells";
			}
			break;
		case 3:
			if(Application.systemLanguage==SystemLanguage.Chinese)
			{
				hintL.text="太棒了！";
			}
			else{
				hintL.text="Great!";
			}
			Invoke("RemoveHint",2);
			Invoke("ShowLastHint",3);
			break;
		case 4:
			if(Application.systemLanguage==SystemLanguage.Chinese)
			{
				hintL.text="现在赶紧把这些怪物清掉吧！";
			}
			else{
				hintL.text="Let's Beat these Monsters!";
			}
			Invoke("RemoveHint",2);
			break;
		default:
			break;
		}
		
		hintLTw.Play(true);
	}
	
	void ShowHint1()
	{
		this.ShowHint(1);
	}
	
	void ShowHint3()
	{
		this.ShowHint(3);
	}
	
	void RemoveHint()
	{
		hintLTw.Play(false);
	}
	
	void ShowLastHint()
	{
		ShowHint(4);
	}
	
	void EndHint(int h)
	{
		switch(h)
		{
			case 1:
			endHand.SetActive(true);
			endHand.transform.position=handT1.position;
				if(Application.systemLanguage==SystemLanguage.Chinese)
				{
					hintL.text="根据你本关的表现会有评价，评级越高可以得到的钻石越多！";
				}
				else{
					hintL.text="You Are Rated on This Level: the Higher the Rating, the More Diamonds You Get!";
				}
				hintLTw.Play(true);
				break;
			case 2:
				break;
			
			default:
				break;
		}
	}
	
	void ShowEndHint()
	{
		handHint=1;
		this.EndHint(1);
	}
	
	public void EndHit()
	{
		// From state 1, EndHint(2) does nothing and the recursive call takes the state 2 branch.
		// So one call hides the hand, clears the text, stores isTutorial 0 and sends ShowContiueB.
		if(handHint==1)
		{
			this.EndHint(2);
			handHint=2;
			EndHit();
		}
		else if(handHint==2)
		{
			handHint=3;
			endHand.SetActive(false);
			hintL.text=string.Empty;
			PlayerPrefs.SetInt("isTutorial",0);
			PublicData.isTutorial=false;
			GameObject.Find("GameControl").SendMessage("ShowContiueB");
		}
	}
}
