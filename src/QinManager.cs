/*
 * Runs an item-selection panel with seven slots. Each slot has a button, an info panel, an equip
 * button and a target point for the equipped marker. Start caches the button positions, reads the
 * saved equipped type and calls ShowQinInfo1, which selects slot 1 and places the marker through
 * IniEquip. IniEquip moves the marker, shows the equip button of the previously equipped slot,
 * hides the new one, saves curQin and messages p1Control to reload its stats. Showing the slot
 * that equals the first unowned type from 2 to 6 sends "OpenLiBao" to startManager.
 */
using UnityEngine;

public class QinManager : MonoBehaviour {

	[SerializeField]
	private GameObject p1Control;

	[SerializeField]
	private GameObject selected, equiped;

	[SerializeField]
	private Transform qinBt1,qinBt2,qinBt3,qinBt4,qinBt5,qinBt6,qinBt7;

	/// <summary>
	/// World positions of the seven slot buttons, cached in Start; the selection marker is moved
	/// onto them.
	/// </summary>
	private Vector3 qp1,qp2,qp3,qp4,qp5,qp6,qp7;

	[SerializeField]
	private GameObject qinInfo1,qinInfo2,qinInfo3,qinInfo4,qinInfo5,qinInfo6,qinInfo7;

	[SerializeField]
	private GameObject euipB1,euipB2,euipB3,euipB4,euipB5,euipB6,euipB7;

	[SerializeField]
	private Transform eT1,eT2,eT3,eT4,eT5,eT6,eT7;

	/// <summary>
	/// curInfo starts at 0, so the first ShowQinInfo1 always runs its branch. curQin is the
	/// equipped type, and 0 means none is saved.
	/// </summary>
	private int curInfo,curQin;

	[SerializeField]
	private GameObject startManager;

	// Use this for initialization
	void Start () {
		qp1 = qinBt1.position;
		qp2 = qinBt2.position;
		qp3 = qinBt3.position;
		qp4 = qinBt4.position;
		qp5 = qinBt5.position;
		qp6 = qinBt6.position;
		qp7 = qinBt7.position;
		curQin = PlayerPrefs.GetInt("curQin");
		// Must come after curQin is read, since ShowQinInfo1 passes curQin to IniEquip.
		ShowQinInfo1();
	}

	private void EnableEuip(int q){
		switch(q){
		// Type 0 (no saved item) has no equip button to show again.
		case 0:
			break;
		case 1:
			NGUITools.SetActive(euipB1,true);
			break;
		case 2:
			NGUITools.SetActive(euipB2,true);
			break;
		case 3:
			NGUITools.SetActive(euipB3,true);
			break;
		case 4:
			NGUITools.SetActive(euipB4,true);
			break;
		case 5:
			NGUITools.SetActive(euipB5,true);
			break;
		case 6:
			NGUITools.SetActive(euipB6,true);
			break;
		case 7:
			NGUITools.SetActive(euipB7,true);
			break;
		}
	}

	/// <summary>
	/// Re-equipping the current type first shows its button through EnableEuip, then hides it
	/// again, so the button ends hidden. A q outside 1 to 7 changes nothing here.
	/// </summary>
	private void IniEquip(int q){
		switch(q){
		case 1:
			equiped.transform.position = eT1.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB1,false);
			PlayerPrefs.SetInt("curQin",1);
			curQin = 1;
			break;
		case 2:
			equiped.transform.position = eT2.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB2,false);
			PlayerPrefs.SetInt("curQin",2);
			curQin = 2;
			break;
		case 3:
			equiped.transform.position = eT3.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB3,false);
			PlayerPrefs.SetInt("curQin",3);
			curQin = 3;
			break;
		case 4:
			equiped.transform.position = eT4.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB4,false);
			PlayerPrefs.SetInt("curQin",4);
			curQin = 4;
			break;
		case 5:
			equiped.transform.position = eT5.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB5,false);
			PlayerPrefs.SetInt("curQin",5);
			curQin = 5;
			break;
		case 6:
			equiped.transform.position = eT6.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB6,false);
			PlayerPrefs.SetInt("curQin",6);
			curQin = 6;
			break;
		case 7:
			equiped.transform.position = eT7.position;
			EnableEuip(curQin);
			NGUITools.SetActive(euipB7,false);
			PlayerPrefs.SetInt("curQin",7);
			curQin = 7;
			break;
		}
		// Sent whatever q is, so Page1Control reloads PublicData even when no case matched.
		p1Control.SendMessage("RefreshData");
	}

	private void ShowQinInfo1(){
		// Each ShowQinInfo method acts only when the slot changes, so selecting the same slot
		// twice does not send "OpenLiBao" again.
		if(curInfo != 1){
			curInfo = 1;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp1;
			qinInfo1.SetActive(true);
			qinInfo2.SetActive(false);
			qinInfo3.SetActive(false);
			qinInfo4.SetActive(false);
			qinInfo5.SetActive(false);
			qinInfo6.SetActive(false);
			qinInfo7.SetActive(false);
		}
		// Outside the branch: every ShowQinInfo1 call reapplies the current equip and refreshes
		// Page1Control. The other ShowQinInfo methods do not.
		IniEquip(curQin);
	}

	private void ShowQinInfo2(){
		if(curInfo != 2){
			curInfo = 2;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp2;
			qinInfo1.SetActive(false);
			qinInfo2.SetActive(true);
			qinInfo3.SetActive(false);
			qinInfo4.SetActive(false);
			qinInfo5.SetActive(false);
			qinInfo6.SetActive(false);
			qinInfo7.SetActive(false);
			// During the third tutorial, this needs an active object named "MenuTutorial3";
			// GameObject.Find returns null otherwise.
			if(PublicData.isTutorial3){
				GameObject.Find("MenuTutorial3").SendMessage("CloseHint1");
			}
		}
	}

	private void ShowQinInfo3(){
		if(curInfo != 3){
			curInfo = 3;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp3;
			qinInfo1.SetActive(false);
			qinInfo2.SetActive(false);
			qinInfo3.SetActive(true);
			qinInfo4.SetActive(false);
			qinInfo5.SetActive(false);
			qinInfo6.SetActive(false);
			qinInfo7.SetActive(false);
		}
	}

	private void ShowQinInfo4(){
		if(curInfo != 4){
			curInfo = 4;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp4;
			qinInfo1.SetActive(false);
			qinInfo2.SetActive(false);
			qinInfo3.SetActive(false);
			qinInfo4.SetActive(true);
			qinInfo5.SetActive(false);
			qinInfo6.SetActive(false);
			qinInfo7.SetActive(false);
		}
	}

	private void ShowQinInfo5(){
		if(curInfo != 5){
			curInfo = 5;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp5;
			qinInfo1.SetActive(false);
			qinInfo2.SetActive(false);
			qinInfo3.SetActive(false);
			qinInfo4.SetActive(false);
			qinInfo5.SetActive(true);
			qinInfo6.SetActive(false);
			qinInfo7.SetActive(false);
		}
	}

	private void ShowQinInfo6(){
		if(curInfo != 6){
			curInfo = 6;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp6;
			qinInfo1.SetActive(false);
			qinInfo2.SetActive(false);
			qinInfo3.SetActive(false);
			qinInfo4.SetActive(false);
			qinInfo5.SetActive(false);
			qinInfo6.SetActive(true);
			qinInfo7.SetActive(false);
		}
	}

	private void ShowQinInfo7(){
		if(curInfo != 7){
			curInfo = 7;
			if(curInfo == GetQinNum()){
				startManager.SendMessage("OpenLiBao");
			}
			selected.transform.position = qp7;
			qinInfo1.SetActive(false);
			qinInfo2.SetActive(false);
			qinInfo3.SetActive(false);
			qinInfo4.SetActive(false);
			qinInfo5.SetActive(false);
			qinInfo6.SetActive(false);
			qinInfo7.SetActive(true);
		}
	}

	/// <summary>
	/// Same search as QinItem.GetQinNum: the first of types 2 to 6 not saved as owned, or 0 if all
	/// are.
	/// </summary>
	private int GetQinNum(){
		int rt = 0;
		for(int i = 2; i < 7; i++){
			if(PlayerPrefs.GetInt("Qin" + i) < 1){
				rt = i;
				break;
			}
		}
		return rt;
	}

	private void EquipQin1(){
		IniEquip(1);
	}

	private void EquipQin2(){
		IniEquip(2);
	}

	private void EquipQin3(){
		IniEquip(3);
	}

	private void EquipQin4(){
		IniEquip(4);
	}

	private void EquipQin5(){
		IniEquip(5);
	}

	private void EquipQin6(){
		IniEquip(6);
	}

	private void EquipQin7(){
		IniEquip(7);
	}
}
