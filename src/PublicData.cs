/*
 * Holds the game's shared state in static fields and the rules built on them. Hero damage and
 * health come from the hero type, the upgrade level and the equipped crystal, and the gold rate
 * also comes from the crystal. Levels convert to and from experience on a quadratic curve. Kill
 * and crystal counts are kept in two places: in-memory counters in static fields, and running
 * totals added into PlayerPrefs under fixed keys.
 */
using UnityEngine;

public class PublicData : MonoBehaviour {



	public static bool isTanChuan=true;

	public static bool isShowingTutorial;
	public static bool isTutorial = false;
	public static bool isTutorial2 = false;
	public static bool isTutorial3 = false;
	public static bool isGameSus = false;
	public static float qinBloodRate = 1f;
	public static float beforeAttack = 0.4f;
	public static float SceneScaleRate=0.03f;

	/// <summary>
	/// Selects the base damage in GetQinBasicDamage; any value outside 1 to 7 keeps the default of
	/// 30.
	/// </summary>
	public static int curQinTyp=7;			//1~7

	
	public static int qinHealth=200;

	public static int QLevel=1;
	public static int WLevel=1;
	public static int ELevel=1;
	/// <summary>
	/// Of these, only BLevel is read here: each level above 1 adds 100 to the base health in
	/// GetQinBasicHealth.
	/// </summary>
	public static int BLevel=1;


	public static int jinengNum;
	public static int baseQinAtk;

	/// <summary>
	/// Picks which stat the equipped crystal boosts: 1 sets goldRate, 2 raises health and 3 raises
	/// damage; any other value boosts nothing.
	/// </summary>
	public static int EquipCrystalTyp;
	/// <summary>
	/// Levels 1 to 4 each add a 10% step, so level 4 adds 40%; other levels add nothing.
	/// </summary>
	public static int EquipCrystalLevel;


	/// <summary>
	/// AddExp adds to this in memory only and nothing here writes it to PlayerPrefs; GetLv takes an
	/// int, so callers convert it first.
	/// </summary>
	public static float totalExp;

	/// <summary>
	/// In-memory counts per crystal type and level, raised by AddCrystalCount; the stored totals
	/// are separate PlayerPrefs keys written by AddCrystal.
	/// </summary>
	public static int C1L1Count;
	public static int C1L2Count;
	public static int C1L3Count;
	public static int C2L1Count;
	public static int C2L2Count;
	public static int C2L3Count;
	public static int C3L1Count;
	public static int C3L2Count;
	public static int C3L3Count;

	public static int guai1Count;
	public static int guai2Count;
	public static int guai3Count;
	public static int guai4Count;
	public static int guai5Count;
	public static int guai6Count;

	public static int boss1Count;
	public static int boss2Count;

	public static string loadSceneName=string.Empty;

	public static int curLevel=6;

	public static int curLibaoQin;

	public static float HealEffect = 0.05f;

	public static float SpeedUpEffect=1.3f;

	public static float ArmmorEffect=0.8f;

	public static float RageEffect=1.5f;

	public static float levelWEffect = 0.015f;

	public static float yunEffect = 0.025f;

	public static float goldRate=1f;


	public static int bonusCryTyp = 1;

	public static int bonusCryLevel=1;


	public static bool isReadyExit=false;



	/// <summary>
	/// Inverts LvExp by solving 170x² + 300x = ex with the quadratic formula, flooring x and adding
	/// 1, so a level starts exactly at its LvExp threshold. For example, ex 470 gives sqrt(90000 +
	/// 680·470) = 640 and (640 − 300) / 340 = 1, so level 2; ex 469 gives about 0.998, which floors
	/// to level 1.
	/// </summary>
	public static int GetLv(int ex){

		return (int)((-300+Mathf.Sqrt(90000f+4f*ex*170f))/(2*170))+1;


	}

	/// <summary>
	/// Total experience to reach level l, so level 1 needs 0, level 2 needs 470 and level 3 needs
	/// 170·4 + 600 = 1280.
	/// </summary>
	public static int LvExp(int l){
		return 170*(l-1)*(l-1)+300*(l-1);
	}

	public static int GetQinBasicDamage(){

		int qDamage = 30;

		switch(curQinTyp){
		
		case 1:
			qDamage = 30;
		break;
		
		case 2:
			qDamage = 50;
			break;
		
		case 3:
			qDamage = 70;
			break;

		case 4:
			qDamage = 70;
			break;

		case 5:
			qDamage = 120;
			break;

		case 6:
			qDamage = 180;
			break;

		case 7:
			qDamage = 300;
			break;

		}


		// The type-3 crystal bonus is applied after the base is chosen and is truncated to int:
		// type 7 at crystal level 2 gives 300 + 60 = 360, and type 2 at level 3 gives 50 + 15 =
		// 65.
		if(EquipCrystalTyp==3){

			switch(EquipCrystalLevel){
			case 1:
				qDamage+=(int)(qDamage*0.1f);
				break;
			case 2:
				qDamage+=(int)(qDamage*0.2f);
				break;
			case 3:
				qDamage+=(int)(qDamage*0.3f);
				break;
			case 4:
				qDamage+=(int)(qDamage*0.4f);
				break;
			}
		}


		return qDamage;
	}

	public static int GetQinBasicHealth(){
		// With BLevel 3 the base is 400, and a type-2 crystal at level 4 then adds (int)(400 ×
		// 0.4) = 160, for 560.
		int basicH = 200+100*(BLevel-1);

		if(EquipCrystalTyp==2){

			switch(EquipCrystalLevel){
			case 1:
				basicH+=(int)(basicH*0.1f);
				break;
			case 2:
				basicH+=(int)(basicH*0.2f);
				break;
			case 3:
				basicH+=(int)(basicH*0.3f);
				break;
			case 4:
				basicH+=(int)(basicH*0.4f);
				break;
			}
		}

		return basicH;
	}


	/// <summary>
	/// goldRate changes only when this runs, not when the crystal fields change. A type-1 crystal
	/// with a level outside 1 to 4 leaves goldRate at its previous value; any other crystal type
	/// resets it to 1.
	/// </summary>
	public static void InitialGoldRate(){

		if(EquipCrystalTyp==1){
			switch(EquipCrystalLevel){
			case 1:
				goldRate = 1.1f;
				break;
			case 2:
				goldRate = 1.2f;
				break;
			case 3:
				goldRate = 1.3f;
				break;
			case 4:
				goldRate = 1.4f;
				break;
			}
		}else{
			goldRate = 1;
		}
	}

	/// <summary>
	/// Types 1 to 6 raise guai1Count to guai6Count, while 7 and 8 raise boss1Count and boss2Count;
	/// other values change nothing.
	/// </summary>
	public static void AddCurGuaiCount(int t){
		switch(t){
		case 1:
			guai1Count++;
			break;
		
		case 2:
			guai2Count++;
			break;
		
		case 3:
			guai3Count++;
			break;
		
		case 4:
			guai4Count++;
			break;
		
		case 5:
			guai5Count++;
			break;
		
		case 6:
			guai6Count++;
			break;
		
		case 7:
			boss1Count++;
			break;
		
		case 8:
			boss2Count++;
			break;
		}
	}

	/// <summary>
	/// Adds l to the stored total under key guai1 to guai6, or boss1 and boss2 for types 7 and 8.
	/// PlayerPrefs.GetInt returns 0 for a missing key, so the first call starts from 0. Unknown
	/// types write nothing.
	/// </summary>
	public static void AddGuaiCount(int t , int l){


		int count=0;

		switch(t){
		
		case 1:
			count = PlayerPrefs.GetInt("guai1");
			count+= l;
			PlayerPrefs.SetInt("guai1",count);
			break;
		
		case 2:
			count = PlayerPrefs.GetInt("guai2");
			count+= l;
			PlayerPrefs.SetInt("guai2",count);
			break;
		
		case 3:
			count = PlayerPrefs.GetInt("guai3");
			count+= l;
			PlayerPrefs.SetInt("guai3",count);
			break;
		
		case 4:
			count = PlayerPrefs.GetInt("guai4");
			count+= l;
			PlayerPrefs.SetInt("guai4",count);
			break;
		
		case 5:
			count = PlayerPrefs.GetInt("guai5");
			count+= l;
			PlayerPrefs.SetInt("guai5",count);
			break;
		
		case 6:
			count = PlayerPrefs.GetInt("guai6");
			count+= l;
			PlayerPrefs.SetInt("guai6",count);
			break;
		
		case 7:
			count = PlayerPrefs.GetInt("boss1");
			count+= l;
			PlayerPrefs.SetInt("boss1",count);
			break;
		
		case 8:
			count = PlayerPrefs.GetInt("boss2");
			count+= l;
			PlayerPrefs.SetInt("boss2",count);
			break;



		}


	}

	/// <summary>
	/// Adds one to the same boss1 and boss2 keys that AddGuaiCount uses for its types 7 and 8, so
	/// both methods feed one total; types other than 1 and 2 do nothing.
	/// </summary>
	public static void AddBossCount(int t){

		int count=0;
		switch(t){
		case 1:
			count = PlayerPrefs.GetInt("boss1");
			count++;
			PlayerPrefs.SetInt("boss1",count);
			break;
		
		case 2:
			count = PlayerPrefs.GetInt("boss2");
			count++;
			PlayerPrefs.SetInt("boss2",count);
			break;

		}



	}

	public static void AddExp(int e){
		totalExp+=e;
	

	}

	/// <summary>
	/// Raises one counter by one for type t and level l, each from 1 to 3; any pair outside that
	/// range is ignored.
	/// </summary>
	public static void AddCrystalCount(int t , int l){


		switch(t){
		
		case 1:
			switch(l){
				
			case 1:
				C1L1Count=C1L1Count+1;
				
				break;
				
			case 2:
				C1L2Count=C1L2Count+1;
				break;
				
			case 3:
				C1L3Count=C1L3Count+1;
				break;
			}
			
			break;
			
		case 2:
			
			
			switch(l){
				
			case 1:
				C2L1Count=C2L1Count+1;
				break;
				
			case 2:
				C2L2Count=C2L2Count+1;
				break;
				
			case 3:
				C2L3Count=C2L3Count+1;
				break;
			}
			
			
			break;

		case 3:
			
			
			switch(l){
				
			case 1:
				C3L1Count=C3L1Count+1;
				break;
				
			case 2:
				C3L2Count=C3L2Count+1;
				break;
				
			case 3:
				C3L3Count=C3L3Count+1;
				break;
			}
			
			
			break;

		}







	}

	/// <summary>
	/// Adds amount to the PlayerPrefs total under key C{t}L{l}, for example C2L3 for type 2 and
	/// level 3. A zero or negative amount, or a pair outside 1 to 3, leaves storage untouched.
	/// </summary>
	public static void AddCrystal(int t , int l , int amount){

		if(amount>0){

		switch(t){
			
		case 1:
			
			// count is declared in the first case, but its scope is the whole switch block, so the
			// later cases can assign it without declaring it again.
			int count;
			switch(l){
				
			case 1:
				count = PlayerPrefs.GetInt("C1L1");
				count+=amount;
				PlayerPrefs.SetInt("C1L1",count);
				break;
				
			case 2:
				count = PlayerPrefs.GetInt("C1L2");
				count+=amount;
				PlayerPrefs.SetInt("C1L2",count);
				break;
				
			case 3:
				count = PlayerPrefs.GetInt("C1L3");
				count+=amount;
				PlayerPrefs.SetInt("C1L3",count);
				break;
			}
			
			break;
			
		case 2:
			
			switch(l){
				
			case 1:
				count = PlayerPrefs.GetInt("C2L1");
				count+=amount;
				PlayerPrefs.SetInt("C2L1",count);
				break;
				
			case 2:
				count = PlayerPrefs.GetInt("C2L2");
				count+=amount;
				PlayerPrefs.SetInt("C2L2",count);
				break;
				
			case 3:
				count = PlayerPrefs.GetInt("C2L3");
				count+=amount;
				PlayerPrefs.SetInt("C2L3",count);
				break;
			}
			
			
			break;
			
		case 3:
			
			switch(l){
				
			case 1:
				count = PlayerPrefs.GetInt("C3L1");
				count+=amount;
				PlayerPrefs.SetInt("C3L1",count);
				break;
				
			case 2:
				count = PlayerPrefs.GetInt("C3L2");
				count+=amount;
				PlayerPrefs.SetInt("C3L2",count);
				break;
				
			case 3:
				count = PlayerPrefs.GetInt("C3L3");
				count+=amount;
				PlayerPrefs.SetInt("C3L3",count);
				break;
			}

			break;

		}


	}



	}





	/// <summary>
	/// Target count for achievement typ, where caLevel 0 to 2 selects the first to third target;
	/// typ 1 needs 500, then 3000, then 9000. Any other typ or caLevel returns 0.
	/// </summary>
	public static int GetNextAchvCount(int typ , int caLevel){

		int nextC =0;
		switch(typ){

		case 1:


			switch(caLevel){

			case 0:
				nextC=500;
				break;
			case 1:
				nextC=3000;
				break;
			case 2:
				nextC=9000;
				break;

			}


			break;

		case 2:
			switch(caLevel){
				
			case 0:
				nextC=400;
				break;
			case 1:
				nextC=2500;
				break;
			case 2:
				nextC=8000;
				break;
				
			}
			
			
			break;

		case 3:
			switch(caLevel){
				
			case 0:
				nextC=400;
				break;
			case 1:
				nextC=2500;
				break;
			case 2:
				nextC=8000;
				break;
				
			}
			
			
			break;

		case 4:
			switch(caLevel){
				
			case 0:
				nextC=3;
				break;
			case 1:
				nextC=6;
				break;
			case 2:
				nextC=10;
				break;
				
			}
			break;
		case 5:

			switch(caLevel){
				
			case 0:
				nextC=3;
				break;
			case 1:
				nextC=6;
				break;
			case 2:
				nextC=10;
				break;
				
			}
			break;

		case 6:
			switch(caLevel){
				
			case 0:
				nextC=3;
				break;
			case 1:
				nextC=6;
				break;
			case 2:
				nextC=10;
				break;
				
			}
			break;

		case 7:
			switch(caLevel){
				
			case 0:
				nextC=2;
				break;
			case 1:
				nextC=4;
				break;
			case 2:
				nextC=6;
				break;
				
			}
			break;

		case 8:
			switch(caLevel){
				
			case 0:
				nextC=3;
				break;
			case 1:
				nextC=6;
				break;
			case 2:
				nextC=9;
				break;
				
			}
			break;

		}


		return nextC;

	}


	/// <summary>
	/// Reward indexed by caLevel 1 to 3, one above GetNextAchvCount's 0 to 2; typ 8 gives 30, 80 or
	/// 150, and anything else returns 0.
	/// </summary>
	public static int GetCurAchvBonus(int typ , int caLevel){

		int bonus =0;
		switch(typ){
			
		case 1:
			
			
			switch(caLevel){
				
			case 1:
				bonus=2;
				break;
			case 2:
				bonus=5;
				break;
			case 3:
				bonus=10;
				break;
				
			}
			
			
			break;
			
		case 2:
			switch(caLevel){
				
			case 1:
				bonus=2;
				break;
			case 2:
				bonus=5;
				break;
			case 3:
				bonus=10;
				break;
				
			}
			
			
			break;
			
		case 3:
			switch(caLevel){
				
			case 1:
				bonus=2;
				break;
			case 2:
				bonus=5;
				break;
			case 3:
				bonus=10;
				break;
				
			}
			
			
			break;
			
		case 4:
			switch(caLevel){
				
			case 1:
				bonus=5;
				break;
			case 2:
				bonus=10;
				break;
			case 3:
				bonus=15;
				break;
				
			}
			break;
		case 5:
			
			switch(caLevel){
				
			case 1:
				bonus=5;
				break;
			case 2:
				bonus=10;
				break;
			case 3:
				bonus=15;
				break;
				
			}
			break;
			
		case 6:
			switch(caLevel){
				
			case 1:
				bonus=5;
				break;
			case 2:
				bonus=10;
				break;
			case 3:
				bonus=15;
				break;
				
			}
			break;
			
		case 7:
			switch(caLevel){
				
			case 1:
				bonus=10;
				break;
			case 2:
				bonus=15;
				break;
			case 3:
				bonus=20;
				break;
				
			}
			break;
			
		case 8:
			switch(caLevel){
				
			case 1:
				bonus=30;
				break;
			case 2:
				bonus=80;
				break;
			case 3:
				bonus=150;
				break;
				
			}
			break;
			
		}
		
		
		return bonus;



	}



}
