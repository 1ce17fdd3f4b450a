/*
 * Drives a companion that follows a point on the player, closes on enemies near the player to
 * attack them, and despawns when its shared HP runs out. Start fades it in and only then sets
 * CanMove, which Update and FixedUpdate wait for; both also pause while Global.DialogActive is
 * set. Update drains HP, despawns, starts attacks and sets facing, while FixedUpdate does the
 * moving, and both branch on the Animator's "Attack" bool. The position is copied to GameData each
 * frame so IllusionSpawner can recreate the illusion in place.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Illusion : MonoBehaviour
{
	private GlobalVar Global;
	private GameObject Player;
	private Transform Target;
	private Animator Animator;

	private IllusionAttack IllusionAttack;

	private Transform Point;
	private Collider2D[] EnemyFind;
	/// <summary>
	/// Stays true from attack start until AttackTime seconds after EndAttack clears the animator
	/// flag, so no new attack can begin in that window.
	/// </summary>
	private bool Attack;
	/// <summary>
	/// Follow speed in units per second; it grows in FixedUpdate and resets to 2 when the illusion
	/// sits exactly on its rest point.
	/// </summary>
	private float Acceleration = 2f;
	public float AttackTime = 3;
	public float MinDistance = 1;
	public float Y;

	private GameObject BonusMalus;

	public GameObject PoofEffect;
	public bool Summoned = true;
	private int ID;

	private float LifeCount;
	private bool CanMove;
	IEnumerator Start()
	{
		Global = GameObject.Find("GlobalVar").GetComponent<GlobalVar>();
		Player = GameObject.Find("Player");
		Animator = GetComponent<Animator>();

		Target = Player.transform.Find("IllusionPoint");
		IllusionAttack = transform.Find("IllusionAttack").GetComponent<IllusionAttack>();

		BonusMalus = Camera.main.transform.Find("HUD").Find("BonusHUD").gameObject;

		FlipX();
		Point = transform.Find("Point");

		ID = Global.GameData.IllusionEquipID;

		CheckIllusionSkills ();

        if (Summoned == true)
        {
            // A freshly summoned illusion starts fully transparent, shows the poof, then turns
            // opaque after 0.35 s; respawned ones (Summoned false) skip this.
            GetComponent<SpriteRenderer>().color = GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 0);
            Instantiate(PoofEffect, new Vector3(Point.position.x, Point.position.y, 1), Quaternion.identity);

            yield return new WaitForSeconds(0.35f);
            GetComponent<SpriteRenderer>().color = GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, 1);
        }

		CanMove = true;
    }

	public virtual void CheckIllusionSkills()
	{
		// ID is 1-based, so the level is read at ID - 1. Levels stack: at LV 7 with Dexterity 30,
		// DMG becomes 200 and then 230.
		int LV = Global.GameData.IllusionLV [ID - 1];

		if (ID == 1)
		{
			if (LV >= 1)
				IllusionAttack.DMG = 100;
			if (LV >= 5)
				IllusionAttack.DMG = 200;
			if (LV >= 7)
				IllusionAttack.DMG += Global.GameData.Dexterity * 1;
            if (LV >= 10)
                BonusMalus.transform.Find("BonusENRegen").gameObject.SetActive(true);
		}
	}

	public virtual Transform FindNearestEnemy()
	{
		EnemyFind = Physics2D.OverlapCircleAll(Player.transform.position, 7, (1 << LayerMask.NameToLayer("Enemy")) | (1 << LayerMask.NameToLayer("SpecialEnemy")));
        Collider2D Foe = null;
        for (var i = 0; i < EnemyFind.Length; i++)
        {
			if (!Foe)
				Foe = EnemyFind[i];
			// Takes the current collider when it is no farther from the illusion than Foe, so ties
			// go to the later one. The search circle is centred on the player, but distance is
			// measured from the illusion.
			if (!(Vector3.Distance(transform.position, EnemyFind[i].transform.position) > Vector3.Distance(transform.position, Foe.transform.position)))
				Foe = EnemyFind[i];
		}
			
		if (EnemyFind.Length > 0)
			return Foe.gameObject.transform.Find("Foot");
		return null;
	}

	public virtual void FlipX()
	{
		if (FindNearestEnemy() != null)
		{
			if (transform.position.x <= FindNearestEnemy().position.x)
				transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
			else
				transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
		} else
		if (Player.transform.position.x <= transform.position.x)
			transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
		else
			transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
	}

	public virtual IEnumerator EndAttack()
	{
		Animator.SetBool("Attack", false);
		yield return new WaitForSeconds(AttackTime);
		Attack = false;
	}

	public virtual void PlayAudio()
	{
        IllusionAttack.GetComponent<AudioSource>().Play();
    }

	void Update()
	{
		if (!Global.DialogActive && CanMove)
		{
			// HP drops by IllusionActiveDMG once per second: HP 10 with DMG 2 reaches 0 after five
			// ticks, which triggers the despawn below.
			LifeCount += Time.deltaTime;
			if (LifeCount >= 1)
			{
				Global.GameData.IllusionActiveHP = Global.GameData.IllusionActiveHP - Global.GameData.IllusionActiveDMG;
				LifeCount = 0;
			}

			if (Global.BonFireActive || Global.PlayerDeath || Global.GameData.IllusionActiveHP <= 0)
			{
				Instantiate(PoofEffect, new Vector3(Point.position.x, Point.position.y, 1), Quaternion.identity);
				Global.GameData.IllusionIsSummoned = false;
				Destroy(gameObject);
			}
			if (!Global.PlayerDeath)
			{
				
			if (!Attack)
			{
				if (FindNearestEnemy() != null)
				{
					// Starts an attack once the enemy's foot, raised by Y, is closer than
					// MinDistance.
					if (!(Vector2.Distance(transform.position, new Vector2(FindNearestEnemy().position.x, FindNearestEnemy().position.y + Y)) >= MinDistance))
					{
						Animator.SetBool("Attack", true);
						Attack = true;
					}
				}
			}

			if (!Animator.GetBool("Attack"))
			{
				if (!(Vector2.Distance(transform.position, Target.position) < 20))
					transform.position = Target.position;

				if (transform.position == (Vector3)new Vector2(Target.position.x, Target.position.y - 0.5f))
					Acceleration = 2;
				FlipX();
			}
            
				Global.GameData.IllusionActiveX = transform.position.x;
				Global.GameData.IllusionActiveY = transform.position.y;
			}
		}
	}

	void FixedUpdate()
	{
		if (!Global.DialogActive && CanMove)
		{
			if (!Animator.GetBool("Attack"))
			{
				if (FindNearestEnemy() == null)
				{
					// Ramps up by 2 units/s each second to a cap of PlayerSPD / 45; with PlayerSPD
					// 180 the cap is 4, reached about one second after a reset to 2.
					if (!(Acceleration >= Global.PlayerSPD / 45))
						Acceleration += Time.deltaTime * 2;
					transform.position = Vector2.MoveTowards(transform.position, new Vector2(Target.position.x, Target.position.y - 0.5f), Acceleration * Time.deltaTime);
				} else
				{
					if (!(Vector2.Distance(transform.position, FindNearestEnemy().position) < MinDistance))
						transform.position = Vector2.MoveTowards(transform.position, new Vector2(FindNearestEnemy().position.x, FindNearestEnemy().position.y + Y), Vector2.Distance(transform.position, FindNearestEnemy().position) * Time.deltaTime);
				}
			}
		}
	}
}
