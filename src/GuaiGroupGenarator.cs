/*
 * Spawns waves of enemy prefabs on levels above 4. Start sets the wave count and spacing from
 * PublicData.curLevel and picks a fixed nine-entry type list. Update counts the CD timer down
 * while the game is not suspended and, at zero, passes the next list entry to ShowGuai. Each
 * CreatM method picks one of three variants of its type at random, places it near this object and
 * resets CD to waveTime, which paces the next wave.
 */
using UnityEngine;

public class GuaiGroupGenarator : MonoBehaviour {
	
	/// <summary>
	/// Three prefab variants per enemy type 1 to 9, assigned in the Inspector; CreatM1 to CreatM9
	/// choose among them.
	/// </summary>
	[SerializeField] private GameObject M1T1;
	[SerializeField] private GameObject M1T2;
	[SerializeField] private GameObject M1T3;
	
	[SerializeField] private GameObject M2T1;
	[SerializeField] private GameObject M2T2;
	[SerializeField] private GameObject M2T3;
	
	[SerializeField] private GameObject M3T1;
	[SerializeField] private GameObject M3T2;
	[SerializeField] private GameObject M3T3;
	
	[SerializeField] private GameObject M4T1;
	[SerializeField] private GameObject M4T2;
	[SerializeField] private GameObject M4T3;
	
	
	[SerializeField] private GameObject M5T1;
	[SerializeField] private GameObject M5T2;
	[SerializeField] private GameObject M5T3;
	
	[SerializeField] private GameObject M6T1;
	[SerializeField] private GameObject M6T2;
	[SerializeField] private GameObject M6T3;
	
	[SerializeField] private GameObject M7T1;
	[SerializeField] private GameObject M7T2;
	[SerializeField] private GameObject M7T3;
	
	[SerializeField] private GameObject M8T1;
	[SerializeField] private GameObject M8T2;
	[SerializeField] private GameObject M8T3;
	
	[SerializeField] private GameObject M9T1;
	[SerializeField] private GameObject M9T2;
	[SerializeField] private GameObject M9T3;
	
	
	
	/// <summary>
	/// Defaults kept for levels above 10, where no branch in Start overrides them: nine waves, ten
	/// seconds apart.
	/// </summary>
	private float waveTime = 10;
	private int waveCount = 9;
	
	/// <summary>
	/// Seconds until the next spawn; counts down in Update and is reset by each CreatM method.
	/// </summary>
	private float CD;
	private int[] guaiList;
	private bool isShowGuai;
	private int curWave;
	
	void Start() {
		// The first wave appears nine seconds after start on every level that spawns.
		CD = 9;
		// Levels 1 to 4 leave isShowGuai false, so Update never spawns and guaiList stays null.
		if (PublicData.curLevel > 4) {
			isShowGuai = true;	
			CreateGuaiList();
			// Later levels bring more waves at shorter spacing; e.g. level 7 spawns five waves 18
			// seconds apart, the first at 9 seconds and the last at 9 + 4 * 18 = 81 seconds.
			if (PublicData.curLevel == 5) {
				waveCount = 3;
				waveTime = 30;
			} else if (PublicData.curLevel == 6) {
				waveCount = 4;
				waveTime = 22;
			} else if (PublicData.curLevel == 7) {
				waveCount = 5;
				waveTime = 18;
			} else if (PublicData.curLevel == 8) {
				waveCount = 6;
				waveTime = 15;
			} else if (PublicData.curLevel == 9) {
				waveCount = 7;
				waveTime = 13;
			} else if (PublicData.curLevel == 10) {
				waveCount = 8;
				waveTime = 11;
			}
		}
		
	}
	
	void CreateGuaiList() {
		// The list is chosen by the last digit of the level, so levels 5 and 15 share one; every
		// list holds nine entries, so any waveCount up to 9 stays in range.
		int i = PublicData.curLevel % 10;
		switch (i) {
		case 0:
			guaiList = new int[] {4,2,7,3,3,7,3,5,8};
			break;
		case 1:
			guaiList = new int[] {1,2,5,4,7,5,3,7,4};
			break;
		case 2:
			guaiList = new int[] {1,4,7,2,5,1,7,4,2};
			break;
		case 3:
			guaiList = new int[] {4,2,2,5,8,4,3,7,4};
			break;
		case 4:
			guaiList = new int[] {7,1,5,3,2,5,8,4,2};
			break;
		case 5:
			guaiList = new int[] {4,2,7,4,3,4,7,2,5};
			break;
		case 6:
			guaiList = new int[] {7,2,4,3,7,4,2,1,6};
			break;
		case 7:
			guaiList = new int[] {2,5,7,3,7,5,7,2,5};
			break;
		case 8:
			guaiList = new int[] {1,6,2,7,2,4,1,3,4};
			break;
		case 9:
			guaiList = new int[] {4,2,7,3,3,7,3,5,8};
			break;
		}
	}
	
	void Update() {
		// Spawning pauses entirely while PublicData.isGameSus is set, so suspended time does not
		// count toward CD.
		if (isShowGuai && !PublicData.isGameSus) {
			if (CD > 0) {
				CD -= Time.deltaTime;
			} else if(curWave < waveCount){
				ShowGuai(guaiList[curWave]);
				curWave++;
			}
		}
		
		
	}
	
	void ShowGuai(int m) {
		// Every value in the lists is 1 to 8; a value outside 1 to 9 would spawn nothing and leave
		// CD at or below zero, so the next entry would follow on the next frame.
		switch (m) {
		case 1:
			CreatM1();
			break;
		case 2:
			CreatM2();
			break;
		case 3:
			CreatM3();
			break;
		case 4:
			CreatM4();
			break;
		case 5:
			CreatM5();
			break;
		case 6:
			CreatM6();
			break;
		case 7:
			CreatM7();
			break;
		case 8:
			CreatM8();
			break;
		case 9:
			CreatM9();
			break;
		}
	}
	
	
	void CreatM1() {
		// Random.Range(1,4) yields 1, 2 or 3, one case per variant; Random.Range(-10,11)/10f gives
		// an x offset from -1.0 to 1.0 in steps of 0.1.
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M1T1, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M1T2, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M1T3, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	void CreatM2() {
		switch(Random.Range(1,4)) {
		case 1:
			// This variant uses a narrower offset, -0.3 to 0.3.
			Instantiate(M2T1, transform.position + new Vector3(Random.Range(-3,4)/10f,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M2T2, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M2T3, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	void CreatM3() {
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M3T1, transform.position + new Vector3(Random.Range(-3,4)/10f,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M3T2, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M3T3, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		}
		
		
		CD = waveTime;
	}
	
	void CreatM4() {
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M4T1, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M4T2, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M4T3, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	
	void CreatM5() {
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M5T1, transform.position + new Vector3(Random.Range(-3,4)/10f,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M5T2, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M5T3, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	void CreatM6() {
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M6T1, transform.position + new Vector3(Random.Range(-3,4)/10f,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M6T2, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M6T3, transform.position + new Vector3(Random.Range(-10,11)/10f,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	void CreatM7() {
		switch(Random.Range(1,4)) {
		case 1:
			// M7T1, M7T2 and all variants of types 8 and 9 spawn exactly at this object's
			// position; only M7T3 gets the narrow offset.
			Instantiate(M7T1, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M7T2, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M7T3, transform.position + new Vector3(Random.Range(-3,4)/10f,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	void CreatM8() {
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M8T1, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M8T2, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M8T3, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	void CreatM9() {
		switch(Random.Range(1,4)) {
		case 1:
			Instantiate(M9T1, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		case 2:
			Instantiate(M9T2, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		case 3:
			Instantiate(M9T3, transform.position + new Vector3(0,0,0), Quaternion.identity);
			break;
		}
		
		CD = waveTime;
	}
	
	
}
