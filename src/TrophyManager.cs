/*
 * Lays out earned trophies in a row. ShowTrophy walks the nine PublicData counts in a fixed order
 * (C1L1, C2L1, C3L1, C1L2 and so on). Each count above zero activates its object, sends it SetNum
 * with the count, and moves it to the next slot from GetPostion. The pos container is then shifted
 * according to how many were shown.
 */
using UnityEngine;

public class TrophyManager : MonoBehaviour {

	// Use this for initialization
	[SerializeField] private GameObject c1l1,c1l2,c1l3,
			c2l1,c2l2,c2l3,
			c3l1,c3l2,c3l3;
	[SerializeField] private Transform t1,t2,t3,t4,t5,t6,t7,t8,t9;
	[SerializeField] private Transform pos;
	void Start () {
	
	}
	
	void ShowTrophy()
	{
		// Number of trophies shown so far; it serves both as the next slot index and as the basis
		// for the final shift.
		int totalCount=0;
		if(PublicData.C1L1Count>0)
		{
			c1l1.SetActive(true);
			c1l1.SendMessage("SetNum",PublicData.C1L1Count);
			c1l1.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C2L1Count>0)
		{
			c2l1.SetActive(true);
			c2l1.SendMessage("SetNum",PublicData.C2L1Count);
			c2l1.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C3L1Count>0)
		{
			c3l1.SetActive(true);
			c3l1.SendMessage("SetNum",PublicData.C3L1Count);
			c3l1.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C1L2Count>0)
		{
			c1l2.SetActive(true);
			c1l2.SendMessage("SetNum",PublicData.C1L2Count);
			c1l2.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C2L2Count>0)
		{
			c2l2.SetActive(true);
			c2l2.SendMessage("SetNum",PublicData.C2L2Count);
			c2l2.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C3L2Count>0)
		{
			c3l2.SetActive(true);
			c3l2.SendMessage("SetNum",PublicData.C3L2Count);
			c3l2.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C1L3Count>0)
		{
			c1l3.SetActive(true);
			c1l3.SendMessage("SetNum",PublicData.C1L3Count);
			c1l3.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C2L3Count>0)
		{
			c2l3.SetActive(true);
			c2l3.SendMessage("SetNum",PublicData.C2L3Count);
			c2l3.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		if(PublicData.C3L3Count>0)
		{
			c3l3.SetActive(true);
			c3l3.SendMessage("SetNum",PublicData.C3L3Count);
			c3l3.transform.position=GetPostion(totalCount);
			totalCount++;
		}
		// Moves 125 units left for each trophy after the first: three trophies give x = -250, and
		// with none x becomes 125.
		pos.localPosition=new Vector3(-125*(totalCount-1),0,0);
	}
	
	Vector3 GetPostion(int c)
	{
		// Indexes 0 to 8 map to t1 to t9; any other index returns the zero vector.
		Vector3 pos=new Vector3(0,0,0);
		switch (c)
		{
		case 0:
			pos=t1.position;
			break;
		case 1:
			pos=t2.position;
			break;
		case 2:
			pos=t3.position;
			break;
		case 3:
			pos=t4.position;
			break;
		case 4:
			pos=t5.position;
			break;
		case 5:
			pos=t6.position;
			break;
		case 6:
			pos=t7.position;
			break;
		case 7:
			pos=t8.position;
			break;
		case 8:
			pos=t9.position;
			break;
		default:
			break;
		}
		return pos;
	}
}
