/*
 * Plays a pooled muzzle-flash sprite: Start resets the countdown and shows the sprite at the
 * smoke's starting size with a random roll, then FixedUpdate drifts it right until the countdown
 * falls below zero and returns it to the pool.
 */
using UnityEngine;

public class Gunfire: MonoBehaviour
{
	public float mastertimer;
	public float timer;
	public PackedSprite sprite;
	public SpriteComplex smokesprite;
	public string animname;
	public Transform somkelocation;
	
	// Use this for initialization
	void Start()
	{
		timer = mastertimer;
		smokesprite.a = 0;
		smokesprite.b = 0;
		sprite.SetColor(new Color(1,1,1,1));
		sprite.SetSize(smokesprite.startwidth, smokesprite.startheight);
		sprite.DoAnim(animname);
		
		// Slerp with t of 1 returns its target, so only the random z angle between 0 and 360 is
		// applied.
		somkelocation.rotation = Quaternion.Slerp(transform.rotation,Quaternion.Euler(new Vector3(somkelocation.transform.eulerAngles.x,somkelocation.transform.eulerAngles.y, Random.value * 360)),1);
		
	}
	
	void FixedUpdate()
	{
		transform.Translate(Vector3.right * 0.02f * Time.deltaTime);
		
		if(timer < 0)
		{
			 ObjectPoolManager.DestroyPooled(gameObject);
		}
		else
		timer -= Time.deltaTime;
	}	
}
