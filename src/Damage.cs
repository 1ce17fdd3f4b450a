/*
 * Shows a floating damage number built from per-digit sprites. On its first unpaused Update it
 * splits DMG into digits and assigns NumSprite images to the Mil, Cen, Dec and Unit children. Then
 * on each unpaused frame it rises by Speed units per second and fades until it destroys itself.
 * While GlobalVar.Pause is set it neither moves nor fades.
 */
using UnityEngine;

[System.Serializable]
public class Damage : MonoBehaviour
{
	private GlobalVar Global;
	private SpriteRenderer MilSprite;
	private SpriteRenderer CenSprite;
	private SpriteRenderer DecSprite;
	private SpriteRenderer UniSprite;
	public Sprite[] NumSprite;
	public int DMG;
	public bool IsSpawned;
	public float Speed;
	public bool Miss;
	private int Mil;
	private int Cen;
	private int Dec;
	private int Unit;
	private float AlphaCount;

	public Damage ()
	{
		IsSpawned = true;
		Speed = 7;
		AlphaCount = 1;
	}

	public virtual void OnEnable ()
	{
		Global = (GlobalVar)GameObject.Find ("GlobalVar").GetComponent (typeof(GlobalVar));
		MilSprite = transform.Find ("Mil").GetComponent<SpriteRenderer> ();
		CenSprite = transform.Find ("Cen").GetComponent<SpriteRenderer> ();
		DecSprite = transform.Find ("Dec").GetComponent<SpriteRenderer> ();
		UniSprite = transform.Find ("Unit").GetComponent<SpriteRenderer> ();
	}

	public virtual void SetColor (Color32 C)
	{
		MilSprite.color = C;
		CenSprite.color = C;
		DecSprite.color = C;
		UniSprite.color = C;
	}

	public virtual void FadeOutAndDestroy ()
	{
	    MilSprite.color = new Color (MilSprite.color.r, MilSprite.color.g, MilSprite.color.b, AlphaCount);
        CenSprite.color = new Color (CenSprite.color.r, CenSprite.color.g, CenSprite.color.b, AlphaCount);
        DecSprite.color = new Color (DecSprite.color.r, DecSprite.color.g, DecSprite.color.b, AlphaCount);
        UniSprite.color = new Color (UniSprite.color.r, UniSprite.color.g, UniSprite.color.b, AlphaCount);
		// Alpha starts at 1 and falls by 1.2 per second, so the number is destroyed after about
		// 0.83 seconds of unpaused time.
		AlphaCount -= Time.deltaTime * 1.2f;
		if (AlphaCount <= 0) {
			Destroy (gameObject);
		}
	}

	public virtual void Update ()
	{
		var True = true;

		if (Global.Pause == false) {
		    // IsSpawned starts true and is cleared after one pass, so the digits are set only
		    // once.
		    if (IsSpawned && Miss == false) {
		        if (DMG < 10) {
		            Unit = DMG;
		        }
		        
            	if (DMG >= 10 && DMG < 100) {
                	Unit = DMG % 10;
                	Dec = (DMG - Unit) / 10;
            	}
            	
            	// Example for 358: Unit = 8, Dec = 350 / 10 % 10 = 5, Cen = (358 - 8 - 50) / 100 =
            	// 3.
            	if (DMG >= 100 && DMG < 1000) {
                	Unit = DMG % 100 % 10;
                	Dec = ((DMG - Unit) / 10) % 10;
                	Cen = (DMG - Unit - (Dec * 10)) / 100;
            	}
            	
            	// Example for 1234: Unit = 4, Dec = 230 % 100 / 10 = 3, Cen = 1200 % 1000 / 100 =
            	// 2, Mil = 1000 / 1000 = 1.
            	if (DMG >= 1000) {
               	 	Unit = (DMG % 1000) % 100 % 10;
                	Dec = ((DMG - Unit) % 1000) % 100 / 10;
                	Cen = ((DMG - Unit - Dec * 10) % 1000) / 100;
                	Mil = (DMG - Unit - (Dec * 10) - (Cen * 100)) / 1000;
            	}
            
            	// Short numbers are shifted toward the middle renderers: a single digit goes in
            	// Cen, and for 47 the 4 goes in Cen and the 7 in Dec, so Mil and Unit keep
            	// whatever sprite they already had.
            	if (DMG < 10) {
                	CenSprite.sprite = NumSprite [Unit];
            	}
            
            	if (DMG >= 10 && DMG < 100) {
                	DecSprite.sprite = NumSprite [Unit];
                	CenSprite.sprite = NumSprite [Dec];
            	}
            
            	if (DMG >= 100 && DMG < 1000) {
                	CenSprite.sprite = NumSprite [Cen];
                	DecSprite.sprite = NumSprite [Dec];
                	UniSprite.sprite = NumSprite [Unit];
            	}
            
            	if (DMG >= 1000) {
                	MilSprite.sprite = NumSprite [Mil];
                	CenSprite.sprite = NumSprite [Cen];
                	DecSprite.sprite = NumSprite [Dec];
                	UniSprite.sprite = NumSprite [Unit];
            	}
		        
		        IsSpawned = false;
		    }
		    
		    // A miss shows NumSprite[10] on the Dec renderer on every frame instead of digits.
		    if (Miss == True) {
			    DecSprite.sprite = NumSprite [10];
		    }

		    transform.position = new Vector3 (transform.position.x, transform.position.y + (Speed * Time.deltaTime), transform.position.z);
		    FadeOutAndDestroy ();
		}
	}

	public virtual void Main ()
	{
	}
}
