/*
 * Scales a bar child to the health fraction it receives and shows or hides the child sprites
 * through alpha. SetBlood also shows the bar for 4 seconds, after which Update hides it, while
 * SetBlood2 only resizes.
 */
using UnityEngine;

public class GuaiBloodBar : MonoBehaviour {
	[SerializeField]
	GameObject bloodBar;

	public float iniScale;
	float bloodRate=1.0f;
	
	float visibleCD=-1f;
	bool isVisible;
	
	// Use this for initialization
	void Start ()
	{
		bloodBar.transform.localScale=new Vector3(iniScale,1f,1f);
		bloodBar.transform.localPosition=new Vector3(0,0,0);
		
		HideBlood();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isVisible)
		{
			visibleCD-=Time.deltaTime;
			if(visibleCD<0)
			{
				HideBlood();
				isVisible=false;
			}
		}
	}
	
	void SetBlood(float b)
	{
		// Negative fractions from overkill become an empty bar; values above 1 are not clamped.
		if(b<0)
		{
			b=0f;
		}
		
		visibleCD=4f;
		isVisible=true;
		bloodBar.transform.localScale=new Vector3(iniScale*b,1f,1f);
		// Shifts the shortened bar left: iniScale 10 and b 0.5 give width 5 and x -0.25.
		bloodBar.transform.localPosition=new Vector3(iniScale*(1-b)/-20f,0,0);
		ShowBlood();
		
	}

	void SetBlood2(float b)
	{
		if(b<0)
		{
			b=0f;
		}
		
		bloodBar.transform.localScale=new Vector3(iniScale*b,1f,1f);
		bloodBar.transform.localPosition=new Vector3(iniScale*(1-b)/-20f,0,0);
		
	}
	
	void ShowBlood()
	{
		SpriteRenderer[] srs=this.transform.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in srs)
		{
			s.color=new Color(s.color.r,s.color.g,s.color.b,1f);
		}
	}
	
	void HideBlood()
	{
		SpriteRenderer[] srs=this.transform.GetComponentsInChildren<SpriteRenderer>();
		foreach(SpriteRenderer s in srs)
		{
			s.color=new Color(s.color.r,s.color.g,s.color.b,0f);
		}
	}
}
