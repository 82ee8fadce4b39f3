/*
 * Runs a crystal inventory screen over a grid of three types by four levels. It buys crystals with
 * gold, combines a set number of one level into one of the next, shows one description panel at a
 * time, and equips or returns a single crystal. Each of the twelve counts lives in an int field, a
 * UILabel and a PlayerPrefs key named "C<type>L<level>", and every change goes through SetData and
 * SetL so that all three stay in step. Awake loads the counts and records the button positions
 * before Start opens the first panel, so the selection marker can move to any button. The equipped
 * crystal is shared with other scripts through PublicData and saved under curCryTyp and
 * curCryLevel.
 */
using UnityEngine;

public class CrystalManager : MonoBehaviour {
	//数据引用
	[SerializeField]
	GameObject p1Control;
	[SerializeField]
	GameObject fx_hc;
	[SerializeField]
	GameObject putBackB;
	[SerializeField]
	GameObject equipCrystal;
	[SerializeField]
	GameObject crystalBack;
	[SerializeField]
	AudioSource composes;
	[SerializeField]
	AudioSource fails;
	[SerializeField]
	UILabel hintL;
	[SerializeField]
	TweenAlpha hintLtw;
	[SerializeField]
	GameObject selected;
	[SerializeField]
	Transform c1l1Bt;
	[SerializeField]
	Transform c1l2Bt;
	[SerializeField]
	Transform c1l3Bt;
	[SerializeField]
	Transform c1l4Bt;
	[SerializeField]
	Transform c2l1Bt;
	[SerializeField]
	Transform c2l2Bt;
	[SerializeField]
	Transform c2l3Bt;
	[SerializeField]
	Transform c2l4Bt;
	[SerializeField]
	Transform c3l1Bt;
	[SerializeField]
	Transform c3l2Bt;
	[SerializeField]
	Transform c3l3Bt;
	[SerializeField]
	Transform c3l4Bt;
	/// <summary>
	/// Button positions cached by IniSp, e.g. sp23 for type 2 level 3. The ShowInfo methods use
	/// them to place the marker, and the Compose methods use them to place the effect.
	/// </summary>
	Vector3 sp11;
	Vector3 sp12;
	Vector3 sp13;
	Vector3 sp14;
	Vector3 sp21;
	Vector3 sp22;
	Vector3 sp23;
	Vector3 sp24;
	Vector3 sp31;
	Vector3 sp32;
	Vector3 sp33;
	Vector3 sp34;
	//数量标签引用
	[SerializeField]
	UILabel c1l1L;
	[SerializeField]
	UILabel c1l2L;
	[SerializeField]
	UILabel c1l3L;
	[SerializeField]
	UILabel c1l4L;
	[SerializeField]
	UILabel c2l1L;
	[SerializeField]
	UILabel c2l2L;
	[SerializeField]
	UILabel c2l3L;
	[SerializeField]
	UILabel c2l4L;
	[SerializeField]
	UILabel c3l1L;
	[SerializeField]
	UILabel c3l2L;
	[SerializeField]
	UILabel c3l3L;
	[SerializeField]
	UILabel c3l4L;
	/// <summary>
	/// In-memory counts per type and level. They start at zero, Awake replaces them with the saved
	/// values, and every later change is written back at once.
	/// </summary>
	int c1l1Num = 0;
	int c1l2Num = 0;
	int c1l3Num = 0;
	int c1l4Num = 0;
	int c2l1Num = 0;
	int c2l2Num = 0;
	int c2l3Num = 0;
	int c2l4Num = 0;
	int c3l1Num = 0;
	int c3l2Num = 0;
	int c3l3Num = 0;
	int c3l4Num = 0;
	/// <summary>
	/// How many crystals of one level a compose uses up to make one of the next level, the same for
	/// all three types. These fields are public, so Unity serializes them and their values come
	/// from the scene. IniCL also writes each one onto three labels.
	/// </summary>
	public int L1ToL2Num;
	public int L2ToL3Num;
	public int L3ToL4Num;
	[SerializeField]
	UILabel L1ToL2Label1;
	[SerializeField]
	UILabel L1ToL2Label2;
	[SerializeField]
	UILabel L1ToL2Label3;
	[SerializeField]
	UILabel L2ToL3Label1;
	[SerializeField]
	UILabel L2ToL3Label2;
	[SerializeField]
	UILabel L2ToL3Label3;
	[SerializeField]
	UILabel L3ToL4Label1;
	[SerializeField]
	UILabel L3ToL4Label2;
	[SerializeField]
	UILabel L3ToL4Label3;
	//说明标签引用
	[SerializeField]
	GameObject Info11;
	[SerializeField]
	GameObject Info12;
	[SerializeField]
	GameObject Info13;
	[SerializeField]
	GameObject Info14;
	[SerializeField]
	GameObject Info21;
	[SerializeField]
	GameObject Info22;
	[SerializeField]
	GameObject Info23;
	[SerializeField]
	GameObject Info24;
	[SerializeField]
	GameObject Info31;
	[SerializeField]
	GameObject Info32;
	[SerializeField]
	GameObject Info33;
	[SerializeField]
	GameObject Info34;
	/// <summary>
	/// Type and level of the one description panel now open. The ShowInfo methods compare against
	/// this pair, and SetInfoOff uses it to close the old panel, so it must match the panel that is
	/// actually active.
	/// </summary>
	int curInfoTyp = 1;
	int curInfoLevel = 1;
	//晶石价格
	int c1l1Price = 200;
	/// <summary>
	/// Each level costs three times the one below: 200, 600, 1800 and 5400 for types 1 and 2. Type
	/// 3 costs half as much again at every level, e.g. 300 against 200.
	/// </summary>
	int c1l2Price = 600;
	int c1l3Price = 1800;
	int c1l4Price = 5400;
	int c2l1Price = 200;
	int c2l2Price = 600;
	int c2l3Price = 1800;
	int c2l4Price = 5400;
	int c3l1Price = 300;
	int c3l2Price = 900;
	int c3l3Price = 2700;
	int c3l4Price = 8100;
	//购买晶石按钮
	[SerializeField]
	GameObject menuTutorial;
	[SerializeField]
	GameObject menuCtrl;
	/// <summary>
	/// Hidden while a crystal is equipped and shown again by PutBack.
	/// </summary>
	[SerializeField]
	GameObject addB;
	/// <summary>
	/// Scene object named GoldManager, found in Awake. It is sent RefreshL after each purchase,
	/// while the spending itself goes through the static GoldManager.SpendGold.
	/// </summary>
	GameObject goldManager;
	//初始化
	void Start(){
		// All twelve panels are hidden first so that exactly one is left open, the one for
		// curInfoTyp and curInfoLevel (1 and 1 at start). SetInfoOff later relies on that single
		// open panel.
		NGUITools.SetActive(Info11,false);
		NGUITools.SetActive(Info12,false);
		NGUITools.SetActive(Info13,false);
		NGUITools.SetActive(Info14,false);
		NGUITools.SetActive(Info21,false);
		NGUITools.SetActive(Info22,false);
		NGUITools.SetActive(Info23,false);
		NGUITools.SetActive(Info24,false);
		NGUITools.SetActive(Info31,false);
		NGUITools.SetActive(Info32,false);
		NGUITools.SetActive(Info33,false);
		NGUITools.SetActive(Info34,false);
		SetInfoOn(curInfoTyp,curInfoLevel);
	}
	void Awake () {
		// Awake runs before Start, so counts, labels and cached positions are ready before the
		// first panel opens or any button is pressed.
		IniCL();
		IniSp();
		// Found by name; the result is only used through SendMessage in the Buy methods.
		goldManager=GameObject.Find("GoldManager");
	}
	//初始化晶石数量
	void IniCL(){
		// PlayerPrefs.GetInt returns 0 for a key never saved, so a new player starts with empty
		// counts.
		c1l1Num=PlayerPrefs.GetInt("C1L1");
		c1l2Num=PlayerPrefs.GetInt("C1L2");
		c1l3Num=PlayerPrefs.GetInt("C1L3");
		c1l4Num=PlayerPrefs.GetInt("C1L4");
		c2l1Num=PlayerPrefs.GetInt("C2L1");
		c2l2Num=PlayerPrefs.GetInt("C2L2");
		c2l3Num=PlayerPrefs.GetInt("C2L3");
		c2l4Num=PlayerPrefs.GetInt("C2L4");
		c3l1Num=PlayerPrefs.GetInt("C3L1");
		c3l2Num=PlayerPrefs.GetInt("C3L2");
		c3l3Num=PlayerPrefs.GetInt("C3L3");
		c3l4Num=PlayerPrefs.GetInt("C3L4");
		// SetL shows any negative saved value as 0.
		SetL(1,1,c1l1Num);
		SetL(1,2,c1l2Num);
		SetL(1,3,c1l3Num);
		SetL(1,4,c1l4Num);
		SetL(2,1,c2l1Num);
		SetL(2,2,c2l2Num);
		SetL(2,3,c2l3Num);
		SetL(2,4,c2l4Num);
		SetL(3,1,c3l1Num);
		SetL(3,2,c3l2Num);
		SetL(3,3,c3l3Num);
		SetL(3,4,c3l4Num);
		// Each conversion ratio is shown on three labels; they are written only here, so changing
		// a ratio at runtime would leave these labels stale.
		L1ToL2Label1.text=L1ToL2Num.ToString();
		L1ToL2Label2.text=L1ToL2Num.ToString();
		L1ToL2Label3.text=L1ToL2Num.ToString();
		L2ToL3Label1.text=L2ToL3Num.ToString();
		L2ToL3Label2.text=L2ToL3Num.ToString();
		L2ToL3Label3.text=L2ToL3Num.ToString();
		L3ToL4Label1.text=L3ToL4Num.ToString();
		L3ToL4Label2.text=L3ToL4Num.ToString();
		L3ToL4Label3.text=L3ToL4Num.ToString();
	}
	//初始化各晶石说明标签位置
	void IniSp(){
		// World positions are taken once. If the buttons move later, the marker and the effects
		// still use these stored values.
		sp11=c1l1Bt.position;
		sp12=c1l2Bt.position;
		sp13=c1l3Bt.position;
		sp14=c1l4Bt.position;
		sp21=c2l1Bt.position;
		sp22=c2l2Bt.position;
		sp23=c2l3Bt.position;
		sp24=c2l4Bt.position;
		sp31=c3l1Bt.position;
		sp32=c3l2Bt.position;
		sp33=c3l3Bt.position;
		sp34=c3l4Bt.position;
	}
	//购买晶石
	void BuyC1L1(){
		// SpendGold decides whether the player can pay. Only on true is the count raised, shown
		// and saved, and the gold object told to refresh. Example: buying C1L1 at price 200 raises
		// c1l1Num by one.
		if(GoldManager.SpendGold(c1l1Price)){
			c1l1Num++;
			SetL(1,1,c1l1Num);
			SetData(1,1,c1l1Num);
			goldManager.SendMessage("RefreshL");
		}else{
			// On failure the message is chosen by system language: Chinese gets the Chinese text
			// and every other language gets the English one. Unlike Hint, no failure sound plays
			// here.
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			// Resetting before Play restarts the fade even if an earlier message is still fading.
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC1L2(){
		// Same steps as BuyC1L1 with this crystal's own price, counter and type-level pair; the
		// other Buy methods differ only in these three.
		if(GoldManager.SpendGold(c1l2Price)){
			c1l2Num++;
			SetL(1,2,c1l2Num);
			SetData(1,2,c1l2Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC1L3(){
		if(GoldManager.SpendGold(c1l3Price)){
			c1l3Num++;
			SetL(1,3,c1l3Num);
			SetData(1,3,c1l3Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC1L4(){
		if(GoldManager.SpendGold(c1l4Price)){
			c1l4Num++;
			SetL(1,4,c1l4Num);
			SetData(1,4,c1l4Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC2L1(){
		if(GoldManager.SpendGold(c2l1Price)){
			c2l1Num++;
			SetL(2,1,c2l1Num);
			SetData(2,1,c2l1Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC2L2(){
		if(GoldManager.SpendGold(c2l2Price)){
			c2l2Num++;
			SetL(2,2,c2l2Num);
			SetData(2,2,c2l2Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC2L3(){
		if(GoldManager.SpendGold(c2l3Price)){
			c2l3Num++;
			SetL(2,3,c2l3Num);
			SetData(2,3,c2l3Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC2L4(){
		if(GoldManager.SpendGold(c2l4Price)){
			c2l4Num++;
			SetL(2,4,c2l4Num);
			SetData(2,4,c2l4Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC3L1(){
		if(GoldManager.SpendGold(c3l1Price)){
			c3l1Num++;
			SetL(3,1,c3l1Num);
			SetData(3,1,c3l1Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC3L2(){
		if(GoldManager.SpendGold(c3l2Price)){
			c3l2Num++;
			SetL(3,2,c3l2Num);
			SetData(3,2,c3l2Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC3L3(){
		if(GoldManager.SpendGold(c3l3Price)){
			c3l3Num++;
			SetL(3,3,c3l3Num);
			SetData(3,3,c3l3Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	void BuyC3L4(){
		if(GoldManager.SpendGold(c3l4Price)){
			c3l4Num++;
			SetL(3,4,c3l4Num);
			SetData(3,4,c3l4Num);
			goldManager.SendMessage("RefreshL");
		}else{
			if(Application.systemLanguage==SystemLanguage.Chinese){
				hintL.text="金币不足！";
			}else{
				hintL.text="Not Enough Gold！";
			}
			hintLtw.ResetToBeginning();
			hintLtw.Play(true);
		}
	}
	//设置说明标签开或关
	void SetInfoOn(int typ,int level){
		// Only type 1 to 3 with level 1 to 4 maps to a panel; any other pair falls through both
		// switches and changes nothing.
		switch(typ){
		case 1:
			switch(level){
			case 1:
				NGUITools.SetActive(Info11,true);
				break;
			case 2:
				NGUITools.SetActive(Info12,true);
				break;
			case 3:
				NGUITools.SetActive(Info13,true);
				break;
			case 4:
				NGUITools.SetActive(Info14,true);
				break;
			}
			break;
		case 2:
			switch(level){
			case 1:
				NGUITools.SetActive(Info21,true);
				break;
			case 2:
				NGUITools.SetActive(Info22,true);
				break;
			case 3:
				NGUITools.SetActive(Info23,true);
				break;
			case 4:
				NGUITools.SetActive(Info24,true);
				break;
			}
			break;
		case 3:
			switch(level){
			case 1:
				NGUITools.SetActive(Info31,true);
				break;
			case 2:
				NGUITools.SetActive(Info32,true);
				break;
			case 3:
				NGUITools.SetActive(Info33,true);
				break;
			case 4:
				NGUITools.SetActive(Info34,true);
				break;
			}
			break;
		}
	}
	void SetInfoOff(int typ,int level){
		// Mirror of SetInfoOn that deactivates the panel instead; an unknown pair also does
		// nothing here.
		switch(typ){
		case 1:
			switch(level){
			case 1:
				NGUITools.SetActive(Info11,false);
				break;
			case 2:
				NGUITools.SetActive(Info12,false);
				break;
			case 3:
				NGUITools.SetActive(Info13,false);
				break;
			case 4:
				NGUITools.SetActive(Info14,false);
				break;
			}
			break;
		case 2:
			switch(level){
			case 1:
				NGUITools.SetActive(Info21,false);
				break;
			case 2:
				NGUITools.SetActive(Info22,false);
				break;
			case 3:
				NGUITools.SetActive(Info23,false);
				break;
			case 4:
				NGUITools.SetActive(Info24,false);
				break;
			}
			break;
		case 3:
			switch(level){
			case 1:
				NGUITools.SetActive(Info31,false);
				break;
			case 2:
				NGUITools.SetActive(Info32,false);
				break;
			case 3:
				NGUITools.SetActive(Info33,false);
				break;
			case 4:
				NGUITools.SetActive(Info34,false);
				break;
			}
			break;
		}
	}
	//改变晶石数量内存值
	void SetData(int typ,int level,int num){
		// Only the saved value is clamped to 0; the caller's field keeps whatever it held.
		// Example: num -1 saves 0.
		if(num<0){
			num=0;
		}
		// The key is "C" + type + "L" + level, the same keys IniCL and GetData read; an unknown
		// pair saves nothing.
		switch(typ){
		case 1:
			switch(level){
			case 1:
				PlayerPrefs.SetInt("C1L1",num);
				break;
			case 2:
				PlayerPrefs.SetInt("C1L2",num);
				break;
			case 3:
				PlayerPrefs.SetInt("C1L3",num);
				break;
			case 4:
				PlayerPrefs.SetInt("C1L4",num);
				break;
			}
			break;
		case 2:
			switch(level){
			case 1:
				PlayerPrefs.SetInt("C2L1",num);
				break;
			case 2:
				PlayerPrefs.SetInt("C2L2",num);
				break;
			case 3:
				PlayerPrefs.SetInt("C2L3",num);
				break;
			case 4:
				PlayerPrefs.SetInt("C2L4",num);
				break;
			}
			break;
		case 3:
			switch(level){
			case 1:
				PlayerPrefs.SetInt("C3L1",num);
				break;
			case 2:
				PlayerPrefs.SetInt("C3L2",num);
				break;
			case 3:
				PlayerPrefs.SetInt("C3L3",num);
				break;
			case 4:
				PlayerPrefs.SetInt("C3L4",num);
				break;
			}
			break;
		}
	}
	int GetData(int typ,int level){
		// Starts at 0, so an unknown pair returns 0, and so does a key never saved.
		int num=0;
		switch(typ){
		case 1:
			switch(level){
			case 1:
				num=PlayerPrefs.GetInt("C1L1");
				break;
			case 2:
				num=PlayerPrefs.GetInt("C1L2");
				break;
			case 3:
				num=PlayerPrefs.GetInt("C1L3");
				break;
			case 4:
				num=PlayerPrefs.GetInt("C1L4");
				break;
			}
			break;
		case 2:
			switch(level){
			case 1:
				num=PlayerPrefs.GetInt("C2L1");
				break;
			case 2:
				num=PlayerPrefs.GetInt("C2L2");
				break;
			case 3:
				num=PlayerPrefs.GetInt("C2L3");
				break;
			case 4:
				num=PlayerPrefs.GetInt("C2L4");
				break;
			}
			break;
		case 3:
			switch(level){
			case 1:
				num=PlayerPrefs.GetInt("C3L1");
				break;
			case 2:
				num=PlayerPrefs.GetInt("C3L2");
				break;
			case 3:
				num=PlayerPrefs.GetInt("C3L3");
				break;
			case 4:
				num=PlayerPrefs.GetInt("C3L4");
				break;
			}
			break;
		}
		return num;
	}
	//改变晶石数量
	void SetL(int typ,int level,int num){
		// Only the label text is clamped, e.g. a count of -2 is shown as 0.
		if(num<0){
			num=0;
		}
		switch(typ){
		case 1:
			switch(level){
			case 1:
				c1l1L.text=num.ToString();
				break;
			case 2:
				c1l2L.text=num.ToString();
				break;
			case 3:
				c1l3L.text=num.ToString();
				break;
			case 4:
				c1l4L.text=num.ToString();
				break;
			}
			break;
		case 2:
			switch(level){
			case 1:
				c2l1L.text=num.ToString();
				break;
			case 2:
				c2l2L.text=num.ToString();
				break;
			case 3:
				c2l3L.text=num.ToString();
				break;
			case 4:
				c2l4L.text=num.ToString();
				break;
			}
			break;
		case 3:
			switch(level){
			case 1:
				c3l1L.text=num.ToString();
				break;
			case 2:
				c3l2L.text=num.ToString();
				break;
			case 3:
				c3l3L.text=num.ToString();
				break;
			case 4:
				c3l4L.text=num.ToString();
				break;
			}
			break;
		}
	}
	//显示说明标签
	void ShowInfoC1L1(){
		// Does nothing when this crystal is already selected. Otherwise the marker moves first,
		// and the old panel is closed while curInfoTyp and curInfoLevel still name it. Updating
		// the pair before SetInfoOff would turn off the new slot and leave the old panel open.
		if(curInfoTyp!=1||curInfoLevel!=1){
			selected.transform.position=sp11;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=1;
			curInfoLevel=1;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC1L2(){
		if(curInfoTyp!=1||curInfoLevel!=2){
			selected.transform.position=sp12;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=1;
			curInfoLevel=2;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC1L3(){
		if(curInfoTyp!=1||curInfoLevel!=3){
			selected.transform.position=sp13;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=1;
			curInfoLevel=3;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC1L4(){
		if(curInfoTyp!=1||curInfoLevel!=4){
			selected.transform.position=sp14;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=1;
			curInfoLevel=4;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC2L1(){
		if(curInfoTyp!=2||curInfoLevel!=1){
			selected.transform.position=sp21;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=2;
			curInfoLevel=1;
			SetInfoOn(curInfoTyp,curInfoLevel);
			// While PublicData.isTutorial2 is set, selecting this crystal tells menuTutorial to
			// close its third hint; among the ShowInfo methods, only this one does so.
			if(PublicData.isTutorial2){
				menuTutorial.SendMessage("CloseHint3");
			}
		}
	}
	void ShowInfoC2L2(){
		if(curInfoTyp!=2||curInfoLevel!=2){
			selected.transform.position=sp22;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=2;
			curInfoLevel=2;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC2L3(){
		if(curInfoTyp!=2||curInfoLevel!=3){
			selected.transform.position=sp23;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=2;
			curInfoLevel=3;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC2L4(){
		if(curInfoTyp!=2||curInfoLevel!=4){
			selected.transform.position=sp24;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=2;
			curInfoLevel=4;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC3L1(){
		if(curInfoTyp!=3||curInfoLevel!=1){
			selected.transform.position=sp31;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=3;
			curInfoLevel=1;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC3L2(){
		if(curInfoTyp!=3||curInfoLevel!=2){
			selected.transform.position=sp32;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=3;
			curInfoLevel=2;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC3L3(){
		if(curInfoTyp!=3||curInfoLevel!=3){
			selected.transform.position=sp33;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=3;
			curInfoLevel=3;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	void ShowInfoC3L4(){
		if(curInfoTyp!=3||curInfoLevel!=4){
			selected.transform.position=sp34;
			SetInfoOff(curInfoTyp,curInfoLevel);
			curInfoTyp=3;
			curInfoLevel=4;
			SetInfoOn(curInfoTyp,curInfoLevel);
		}
	}
	//合成晶石
	void ComposeC1L1(){
		// For ints, count > ratio-1 is the same as count >= ratio. Example with L1ToL2Num 3: a
		// count of 5 leaves 2 and adds one level-2 crystal, while a count of 2 fails and shows
		// Hint.
		if(c1l1Num>L1ToL2Num-1){
			c1l1Num-=L1ToL2Num;
			c1l2Num++;
			// Both counts are saved before the labels change; SetData and SetL each clamp below 0
			// on their own.
			SetData(1,1,c1l1Num);
			SetData(1,2,c1l2Num);
			SetL(1,1,c1l1Num);
			SetL(1,2,c1l2Num);
			composes.Play();
			// The effect appears at the cached position of the level being created, here sp12, not
			// the level used up.
			Instantiate(fx_hc,sp12,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC1L2(){
		// Steps from level 2 use L2ToL3Num and steps from level 3 use L3ToL4Num; otherwise every
		// Compose method follows ComposeC1L1.
		if(c1l2Num>L2ToL3Num-1){
			c1l2Num-=L2ToL3Num;
			c1l3Num++;
			SetData(1,2,c1l2Num);
			SetData(1,3,c1l3Num);
			SetL(1,2,c1l2Num);
			SetL(1,3,c1l3Num);
			composes.Play();
			Instantiate(fx_hc,sp13,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC1L3(){
		if(c1l3Num>L3ToL4Num-1){
			c1l3Num-=L3ToL4Num;
			c1l4Num++;
			SetData(1,3,c1l3Num);
			SetData(1,4,c1l4Num);
			SetL(1,3,c1l3Num);
			SetL(1,4,c1l4Num);
			composes.Play();
			Instantiate(fx_hc,sp14,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC2L1(){
		if(c2l1Num>L1ToL2Num-1){
			c2l1Num-=L1ToL2Num;
			c2l2Num++;
			SetData(2,1,c2l1Num);
			SetData(2,2,c2l2Num);
			SetL(2,1,c2l1Num);
			SetL(2,2,c2l2Num);
			composes.Play();
			Instantiate(fx_hc,sp22,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC2L2(){
		if(c2l2Num>L2ToL3Num-1){
			c2l2Num-=L2ToL3Num;
			c2l3Num++;
			SetData(2,2,c2l2Num);
			SetData(2,3,c2l3Num);
			SetL(2,2,c2l2Num);
			SetL(2,3,c2l3Num);
			composes.Play();
			Instantiate(fx_hc,sp23,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC2L3(){
		if(c2l3Num>L3ToL4Num-1){
			c2l3Num-=L3ToL4Num;
			c2l4Num++;
			SetData(2,3,c2l3Num);
			SetData(2,4,c2l4Num);
			SetL(2,3,c2l3Num);
			SetL(2,4,c2l4Num);
			composes.Play();
			Instantiate(fx_hc,sp24,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC3L1(){
		if(c3l1Num>L1ToL2Num-1){
			c3l1Num-=L1ToL2Num;
			c3l2Num++;
			SetData(3,1,c3l1Num);
			SetData(3,2,c3l2Num);
			SetL(3,1,c3l1Num);
			SetL(3,2,c3l2Num);
			composes.Play();
			Instantiate(fx_hc,sp32,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC3L2(){
		if(c3l2Num>L2ToL3Num-1){
			c3l2Num-=L2ToL3Num;
			c3l3Num++;
			SetData(3,2,c3l2Num);
			SetData(3,3,c3l3Num);
			SetL(3,2,c3l2Num);
			SetL(3,3,c3l3Num);
			composes.Play();
			Instantiate(fx_hc,sp33,Quaternion.identity);
		}else{
			Hint();
		}
	}
	void ComposeC3L3(){
		if(c3l3Num>L3ToL4Num-1){
			c3l3Num-=L3ToL4Num;
			c3l4Num++;
			SetData(3,3,c3l3Num);
			SetData(3,4,c3l4Num);
			SetL(3,3,c3l3Num);
			SetL(3,4,c3l4Num);
			composes.Play();
			Instantiate(fx_hc,sp34,Quaternion.identity);
		}else{
			Hint();
		}
	}
	//装备晶石
	void EquipC1L1(){
		// EquipCrystal can fail, yet the pair in PublicData is saved either way, so on failure the
		// keys receive whatever PublicData already holds.
		EquipCrystal(1,1);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		// The tutorial's fourth hint closes on any equip press, whether or not a crystal was
		// equipped.
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC1L2(){
		EquipCrystal(1,2);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC1L3(){
		EquipCrystal(1,3);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC1L4(){
		EquipCrystal(1,4);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC2L1(){
		EquipCrystal(2,1);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC2L2(){
		EquipCrystal(2,2);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC2L3(){
		EquipCrystal(2,3);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC2L4(){
		EquipCrystal(2,4);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC3L1(){
		EquipCrystal(3,1);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC3L2(){
		EquipCrystal(3,2);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC3L3(){
		EquipCrystal(3,3);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipC3L4(){
		EquipCrystal(3,4);
		PlayerPrefs.SetInt("curCryTyp",PublicData.EquipCrystalTyp);
		PlayerPrefs.SetInt("curCryLevel",PublicData.EquipCrystalLevel);
		if(PublicData.isTutorial2){
			menuTutorial.SendMessage("CloseHint4");
		}
	}
	void EquipCrystal(int typ,int level){
		// Only one crystal can be equipped. Type 0 in PublicData means the slot is empty; any
		// other value makes the press fail with Hint2.
		if(PublicData.EquipCrystalTyp==0){
			// Stock is read from PlayerPrefs through GetData rather than from the count fields;
			// the two agree because every change is saved at once.
			if(GetData(typ,level)>0){
				NGUITools.SetActive(equipCrystal,true);
				NGUITools.SetActive(crystalBack,true);
				NGUITools.SetActive(putBackB,true);
				// The sprite name is built from the pair, e.g. type 2 level 3 gives "baoshi_2_3",
				// so the atlas needs a sprite for each of the twelve pairs.
				equipCrystal.GetComponent<UISprite>().spriteName="baoshi_"+typ+"_"+level;
				// Equipping takes one crystal out of stock; PutBack returns it.
				ChangeCNum(typ,level,-1);
				// PublicData is updated before RefreshData is sent. SendMessage calls the receiver
				// at once, so p1Control already sees the new pair.
				PublicData.EquipCrystalTyp=typ;
				PublicData.EquipCrystalLevel=level;
				p1Control.SendMessage("RefreshData");
				menuCtrl.SendMessage("OpenMenu1");
				NGUITools.SetActive(addB,false);
			}else{
				Hint();
			}
		}else{
			Hint2();
		}
	}
	//增减晶石
	void ChangeCNum(int typ,int level,int num){
		// Adds num to one count (a negative num removes crystals), then saves and displays the
		// result. An unknown pair, including type 0, changes nothing.
		switch(typ){
		case 1:
			switch(level){
			case 1:
				c1l1Num=c1l1Num+num;
				SetData(1,1,c1l1Num);
				SetL(1,1,c1l1Num);
				break;
			case 2:
				c1l2Num=c1l2Num+num;
				SetData(1,2,c1l2Num);
				SetL(1,2,c1l2Num);
				break;
			case 3:
				c1l3Num=c1l3Num+num;
				SetData(1,3,c1l3Num);
				SetL(1,3,c1l3Num);
				break;
			case 4:
				c1l4Num=c1l4Num+num;
				SetData(1,4,c1l4Num);
				SetL(1,4,c1l4Num);
				break;
			}
			break;
		case 2:
			switch(level){
			case 1:
				c2l1Num=c2l1Num+num;
				SetData(2,1,c2l1Num);
				SetL(2,1,c2l1Num);
				break;
			case 2:
				c2l2Num=c2l2Num+num;
				SetData(2,2,c2l2Num);
				SetL(2,2,c2l2Num);
				break;
			case 3:
				c2l3Num=c2l3Num+num;
				SetData(2,3,c2l3Num);
				SetL(2,3,c2l3Num);
				break;
			case 4:
				c2l4Num=c2l4Num+num;
				SetData(2,4,c2l4Num);
				SetL(2,4,c2l4Num);
				break;
			}
			break;
		case 3:
			switch(level){
			case 1:
				c3l1Num=c3l1Num+num;
				SetData(3,1,c3l1Num);
				SetL(3,1,c3l1Num);
				break;
			case 2:
				c3l2Num=c3l2Num+num;
				SetData(3,2,c3l2Num);
				SetL(3,2,c3l2Num);
				break;
			case 3:
				c3l3Num=c3l3Num+num;
				SetData(3,3,c3l3Num);
				SetL(3,3,c3l3Num);
				break;
			case 4:
				c3l4Num=c3l4Num+num;
				SetData(3,4,c3l4Num);
				SetL(3,4,c3l4Num);
				break;
			}
			break;
		}
	}
	//放回装备晶石
	void PutBack(){
		// The pair is read from PublicData before it is cleared. With nothing equipped the type is
		// 0, so ChangeCNum adds nothing.
		ChangeCNum(PublicData.EquipCrystalTyp, PublicData.EquipCrystalLevel,1);
		PublicData.EquipCrystalTyp=0;
		PublicData.EquipCrystalLevel=0;
		NGUITools.SetActive(equipCrystal,false);
		NGUITools.SetActive(crystalBack,false);
		NGUITools.SetActive(putBackB,false);
		NGUITools.SetActive(addB,true);
		p1Control.SendMessage("RefreshAll");
		// The saved pair is zeroed to match PublicData, the same empty value EquipCrystal checks
		// for.
		PlayerPrefs.SetInt("curCryTyp",0);
		PlayerPrefs.SetInt("curCryLevel",0);
	}
	//提示晶石不足
	void Hint(){
		// Shown when a compose or equip lacks stock. It plays the failure sound, picks the text by
		// system language, and restarts the fade.
		fails.Play();
		if(Application.systemLanguage==SystemLanguage.Chinese){
			hintL.text="所选的晶石不足！";
		}else{
			hintL.text="Not enough gems!";
		}
		hintLtw.ResetToBeginning();
		hintLtw.Play(true);
	}
	//提示晶石槽已满
	void Hint2(){
		// Shown when an equip is tried while PublicData already names an equipped crystal; it uses
		// the same sound and fade as Hint.
		fails.Play();
		if(Application.systemLanguage==SystemLanguage.Chinese){
			hintL.text="晶石槽已满";
		}else{
			hintL.text="Gem Already Equipped";
		}
		hintLtw.ResetToBeginning();
		hintLtw.Play(true);
	}
}
