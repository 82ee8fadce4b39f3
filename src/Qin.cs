/*
 * Tracks the health shown in the named UI labels and bar, starting from PublicData.qinHealth. Hurt
 * lowers it unless the game is suspended or DaZhaoControl.isDaZhao is set. Below half health it
 * tints hurtBack, which Update fades once 0.5 seconds pass without another such hit. The first
 * drop below half sends HalfBlood, and only once until Reborn. Reaching zero refills the health in
 * the tutorial; otherwise Fail suspends the game and sends Die.
 */
using UnityEngine;

public class Qin : MonoBehaviour {

	// Use this for initialization
	private int iniBlood;
	private int curBlood;
	
	private UILabel totalBL;
	private UILabel curBL;
	private UISprite bloodBarS;
	private GameObject gameControl;
	
	private UISprite hurtBack;
	private bool isHurt;
	private float hurtCD=0.5f;
	private bool isHurtRestore;
	private float restoreRate;
	private bool isHelp;
	void Start () {
		totalBL=GameObject.Find("totalBloodL").GetComponent<UILabel>();
		curBL=GameObject.Find("curBloodL").GetComponent<UILabel>();
		bloodBarS=GameObject.Find("QinBloodBar").GetComponent<UISprite>();
		gameControl=GameObject.Find("GameControl");
		hurtBack=GameObject.Find("hurtBack").GetComponent<UISprite>();
		iniBlood=PublicData.qinHealth;
		curBlood=iniBlood;
		totalBL.text=iniBlood.ToString();
		curBL.text=curBlood.ToString();
		bloodBarS.fillAmount=1;
		hurtBack.alpha=0;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isHurt)//受伤，得等0.5秒才慢慢恢复
		{
			if(hurtCD>0)
			{
				hurtCD-=Time.deltaTime;
			}
			else{
				// The rate is chosen so the current alpha reaches zero in 0.5 seconds; for
				// example, alpha 0.7 fades at 1.4 per second.
				restoreRate=hurtBack.alpha/0.5f;//受伤效果0.5秒内恢复
				isHurtRestore=true;
				isHurt=false;
			}
		}
		if(isHurtRestore)//恢复受伤效果
		{
			if(hurtBack.alpha>0)
			{
				hurtBack.alpha-=restoreRate*Time.deltaTime;
			}
			else{
				isHurtRestore=false;
			}
		}
	}
	
	void Hurt(int h)
	{
		if(!PublicData.isGameSus&&!DaZhaoControl.isDaZhao)
		{
			curBlood-=h;
			if(curBlood>0)
			{
				curBL.text=curBlood.ToString();
				// Float division keeps the fraction: 30 of 100 gives 0.3, so hurtBack alpha
				// becomes 0.7.
				float fv=(float)curBlood/(float)iniBlood;
				PublicData.qinBloodRate=fv;
				bloodBarS.fillAmount=fv;
				if(fv<0.5f)
				{
					hurtBack.alpha=1-fv;//反比
					// A new hit cancels any running fade and restarts the 0.5 second wait.
					isHurtRestore=false;
					isHurt=true;
					hurtCD=0.5f;
				}
				if(fv<0.5f&&!isHelp)
				{
					isHelp=true;
					gameControl.SendMessage("HalfBlood");
					if(PublicData.isTanChuan)//如果是弹窗里提示进行过一次游戏后的弹窗
					{
						GameObject.Find("StoreControl").SendMessage("DaZhao");
					}
				}
			}
			else{
				if(PublicData.isTutorial)
				{
					curBlood=iniBlood;
					totalBL.text=iniBlood.ToString();
					curBL.text=curBlood.ToString();
					bloodBarS.fillAmount=1;
					hurtBack.alpha=0;
				}
				else{
					curBL.text="0";
					bloodBarS.fillAmount=0;
					Fail();
				}
			}
		}
	}
	
	void Reborn()
	{
		curBlood=iniBlood;
		totalBL.text=iniBlood.ToString();
		curBL.text=curBlood.ToString();
		bloodBarS.fillAmount=1;
		hurtBack.alpha=0;
		isHelp=false;
	}
	
	void Fail()
	{
		PublicData.isGameSus=true;
		gameControl.SendMessage("Die");
	}
}
