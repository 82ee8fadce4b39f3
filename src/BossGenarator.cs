/*
 * Spawns boss waves on every tenth level. Start reads PublicData.curLevel to decide how many waves
 * run and whether the level is an end level. Update fires the waves in order as GameControl.gTime
 * passes each threshold. Each ShowBoss method sets its own flag, so it runs once. The prefab
 * chosen in each wave depends on the level's last two digits.
 */
using UnityEngine;

public class BossGenarator : MonoBehaviour {

	[SerializeField]
	private GameObject g4;
	[SerializeField]
	private GameObject g5;
	[SerializeField]
	private GameObject g6;
	[SerializeField]
	private GameObject b1;
	[SerializeField]
	private GameObject b2;

	private int bossCount;
	private bool isBossLevel;

	private bool isBoss1;
	private bool isBoss2;
	private bool isBoss3;

	private bool isEnd;

	// Use this for initialization
	void Start () {

		// Levels 10–190 get only the third wave, 200–490 the second and third, and 500–990 all
		// three. Levels 1000 and above get all three from the isEnd set. Other levels spawn
		// nothing here.
		if (PublicData.curLevel%10 == 0) {
			if(PublicData.curLevel < 200){
				bossCount = 1;
			}else if(PublicData.curLevel < 500){
				bossCount = 2;
			}else if(PublicData.curLevel < 1000){
				bossCount = 3;
			}else{
				bossCount = 3;
				isEnd = true;
			}

			isBossLevel = true;
		}
	
	}
	
	// Update is called once per frame
	void Update () {

		if (isBossLevel && !PublicData.isGameSus && !PublicData.isShowingTutorial) {
			// The else-if chain fires wave 1 after 25 s and wave 2 after 45 s. Wave 3 comes after
			// 55 s on multiples of 100 and after 65 s otherwise. A wave skipped by bossCount still
			// sets its flag, so later waves go on.
			if (!isBoss1) {
				//first batch
				if (GameControl.gTime > 25) {
					ShowBoss1 ();
				}
			} else if (!isBoss2) {
				if (GameControl.gTime > 45) {
					ShowBoss2 ();
				}
			}else if(!isBoss3){
				if(PublicData.curLevel%100 == 0){
					if (GameControl.gTime > 55) {
						ShowBoss3 ();
					}
				}else{
					if (GameControl.gTime > 65) {
						ShowBoss3 ();
					}
				}

			}
		}
	
	}

	void ShowBoss1(){
		// Wave 1 needs bossCount 3, which means level 500 or higher. At 1000 and above it places
		// g5 to the left, g4 one unit up and g6 to the right.
		if (bossCount > 2) {
			if (isEnd) {
				Instantiate (g5, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
				Instantiate (g4, transform.position + new Vector3 (0, 1, 0), Quaternion.identity);			
				Instantiate (g6, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
			}else{
				if(PublicData.curLevel%100 == 0){
					Instantiate (g6, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);
				}else if( PublicData.curLevel% 50 == 0){
					Instantiate (g5, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);
				}else{
					// Here i is 10–90 and never 50, since 0 and 50 were handled above. Testing
					// from 90 down means each test matches one value: i % 30 cannot catch 60 or
					// 90, which came first. For example, level 730 gives i = 30 and spawns g5.
					int i = PublicData.curLevel%100;
					if( i % 90 == 0){
						Instantiate (g6, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 80 == 0){
						Instantiate (g5, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 70 == 0){
						Instantiate (g4, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 60 == 0){
						Instantiate (g4, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 40 == 0){
						Instantiate (g6, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 30 == 0){
						Instantiate (g5, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 20 == 0){
						Instantiate (g4, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 10 == 0){
						Instantiate (g6, transform.position + new Vector3 (Random.Range (18, 7) / 10f, 0, 0), Quaternion.identity);			
					}
				}
			}

		}
		isBoss1 = true;
	}


	void ShowBoss2(){
		// Wave 2 needs bossCount above 1, which means level 200 or higher. Level 230 (i = 30)
		// spawns g6 here.
		if (bossCount > 1) {

			if (isEnd) {
				Instantiate (b1, transform.position + new Vector3(Random.Range(-8, -3) /10f, 0, 0), Quaternion.identity);
			}else{
				if(PublicData.curLevel%100 == 0){
					Instantiate (g4, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
				}else if(PublicData.curLevel%50 == 0){
					Instantiate (g6, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);
				}else{
					int i = PublicData.curLevel%100;
					if( i % 90 == 0){
						Instantiate (g4, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 80 == 0){
						Instantiate (g6, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 70 == 0){
						Instantiate (g5, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 60 == 0){
						Instantiate (g6, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 40 == 0){
						Instantiate (g4, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 30 == 0){
						Instantiate (g6, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 20 == 0){
						Instantiate (g5, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}else if(i % 10 == 0){
						Instantiate (g5, transform.position + new Vector3 (Random.Range (-18, -7) / 10f, 0, 0), Quaternion.identity);			
					}
				}
			}
		}
		isBoss2 = true;
	}

	void ShowBoss3(){
		// Runs on every boss level. It brings b2 on multiples of 100 and b1 on other multiples of
		// 50. Otherwise it picks g4, g5 or g6 by the tens digit, so level 230 gets g4.
		if (isEnd) {
			Instantiate (b2, transform.position + new Vector3 (Random.Range (8, 3) / 10f, -0.5f, 0), Quaternion.identity);
		}else{
			if(PublicData.curLevel%100 == 0){
				Instantiate (b2, transform.position + new Vector3 (0, -0.5f, 0), Quaternion.identity);			
			}else if(PublicData.curLevel%50 == 0){
				Instantiate (b1, transform.position, Quaternion.identity);			
			}else{
				int i = PublicData.curLevel%100;
				if( i % 90 == 0){
					Instantiate (g5, transform.position, Quaternion.identity);			
				}else if(i % 80 == 0){
					Instantiate (g4, transform.position, Quaternion.identity);			
				}else if(i % 70 == 0){
					Instantiate (g6, transform.position, Quaternion.identity);			
				}else if(i % 60 == 0){
					Instantiate (g5, transform.position, Quaternion.identity);			
				}else if(i % 40 == 0){
					Instantiate (g5, transform.position, Quaternion.identity);			
				}else if(i % 30 == 0){
					Instantiate (g4, transform.position, Quaternion.identity);			
				}else if(i % 20 == 0){
					Instantiate (g6, transform.position, Quaternion.identity);			
				}else if(i % 10 == 0){
					Instantiate (g4, transform.position, Quaternion.identity);			
				}
			}
		}
		isBoss3 = true;
	}
}
