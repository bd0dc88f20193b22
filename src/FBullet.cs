/*
 * Animates one projectile from a source unit to a target unit in the battle's 2D local space. fire
 * picks the sprite, facing and frame animation for the type, then waits the given delay before
 * calling fireNow. fireNow places the bullet at the source plus its offset and runs the first
 * Update. Each Update advances a progress value, follows the moving target, places the bullet
 * along speedCurve with a height arc, and hands the sprite work to doLateUpdate. Once the target
 * is gone or progress reaches 0.9, finish hides the bullet, puts it back under the battle, and
 * calls the callback.
 */
using System;
using UnityEngine;

public class FBullet : MonoBehaviour
{
	/// <summary>
	/// Chooses the sprite setup in fire and the arc curve in Update.
	/// </summary>
	public enum Type
	{
		arrow,
		fireArrow,
		Cannonball,
		CannonballSmall,
		stone,
		stoneAdvanced,
		fireball,
		wizard_projectile,
		HealerEnergy,
		ightning,
		WizardBlast,
		Firework,
		RapidfireArrow
	}
	public UISprite spriteBody;
	public AnimationCurve speedCurve;
	public AnimationCurve heightCurve;
	public AnimationCurve heightCurve_parabolic;
	public AudioClip hurtAudioClip;
	public Vector2 fromOffset = Vector2.zero;
	public Vector2 toOffset = Vector2.zero;
  public float speed = 1f;
	/// <summary>
	/// Target position minus the start position, worked out again every frame.
	/// </summary>
	private Vector3 mDistance;
	private Vector3 mFromPos;
	/// <summary>
	/// Progress of the flight; the bullet lands when it reaches 0.9.
	/// </summary>
	private float time;
	private string spriteName = string.Empty;
	public FBullet.Type type;
	[HideInInspector]
	private SFUnit fromUnit;
	[HideInInspector]
	public SFUnit toUnit;
	public bool isFirNow;
	private Vector3 toPos = Vector3.zero;
	private bool isFireBomb;
	private CallbackWithParam finishCallback;
	private bool isRotation;
	private bool isSpread;
	private int spriteCount;
	private int oldSpriteNum;
	private int index;
	private long nextUpdateTime;
	private long nowTime;
	/// <summary>
	/// Half of speed, so the default speed of 1 gives 0.5.
	/// </summary>
	public float mSpeed
	{
		get
		{
			return this.speed * 0.5f;
		}
	}
	/// <summary>
	/// Resets per-flight state so a pooled bullet can be reused. fTo must be non-null, because its
	/// position is read right away.
	/// </summary>
	public void fire(FBullet.Type type, SFUnit fFrom, SFUnit fTo, float delayTime, bool isFireBomb, CallbackWithParam callback, Vector2 fromOffset, Vector2 toOffset, float speed = 1f)
	{
		this.nextUpdateTime = 0L;
		this.oldSpriteNum = 0;
		this.fromOffset = fromOffset;
		this.toOffset = toOffset;
		this.type = type;
		this.fromUnit = fFrom;
		this.toUnit = fTo;
		this.toPos = this.toUnit.transform.localPosition;
		this.isFireBomb = isFireBomb;
		this.finishCallback = callback;
		this.speed = speed;
		this.time = 0f;
		switch (type)
		{
		case FBullet.Type.arrow:
			Utl.setSpriteFit(this.spriteBody, "scenes_jian");
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, 90f);
			this.isSpread = false;
			this.isRotation = true;
			break;
		case FBullet.Type.fireArrow:
			Utl.setSpriteFit(this.spriteBody, "scenes_Archer_gongjian");
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.isSpread = false;
			this.isRotation = true;
			break;
		case FBullet.Type.Cannonball:
			Utl.setSpriteFit(this.spriteBody, "scenes_bomp_trap_lvl1_setup");
			this.isSpread = false;
			this.isRotation = false;
			break;
		case FBullet.Type.CannonballSmall:
			Utl.setSpriteFit(this.spriteBody, "scenes_bomp_trap_lvl1_setup");
			this.spriteBody.transform.localScale *= 1.1f;
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			this.isSpread = false;
			this.isRotation = false;
			break;
		case FBullet.Type.stone:
			Utl.setSpriteFit(this.spriteBody, "scenes_stone");
			this.isSpread = false;
			this.isRotation = false;
			break;
		case FBullet.Type.stoneAdvanced:
			Utl.setSpriteFit(this.spriteBody, "huoshi_toushiji_huoshi_1");
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.spriteName = "huoshi_toushiji_huoshi_";
			this.spriteCount = 4;
			this.isRotation = true;
			this.isSpread = true;
			break;
		case FBullet.Type.fireball:
			Utl.setSpriteFit(this.spriteBody, "scenes_fireBall");
			this.spriteBody.transform.localScale *= 0.01f;
			this.isSpread = false;
			this.isRotation = false;
			break;
		case FBullet.Type.wizard_projectile:
			Utl.setSpriteFit(this.spriteBody, "Wizard_attack_Wizard_attack1");
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.spriteName = "Wizard_attack_Wizard_attack";
			this.spriteCount = 6;
			this.isRotation = true;
			this.isSpread = true;
			break;
		case FBullet.Type.HealerEnergy:
			Utl.setSpriteFit(this.spriteBody, "healer_attack_healer_attack1");
			this.spriteName = "healer_attack_healer_attack";
			this.spriteCount = 6;
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.isRotation = true;
			this.isSpread = true;
			break;
		case FBullet.Type.ightning:
			// Lightning starts at frame 1, and the Top pivot makes the y-scale stretch hang from
			// the source end.
			this.index = 1;
			Utl.setSpriteFit(this.spriteBody, "Tesla_spark_Tesla_spark_1");
			this.spriteName = "Tesla_spark_Tesla_spark_";
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
			this.spriteBody.pivot = UIWidget.Pivot.Top;
			this.isRotation = true;
			this.isSpread = false;
			break;
		case FBullet.Type.WizardBlast:
			Utl.setSpriteFit(this.spriteBody, "WizardBlast_Wizard_Tower_lightFlash_1");
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.spriteName = "WizardBlast_Wizard_Tower_lightFlash_";
			this.spriteCount = 6;
			this.isRotation = true;
			this.isSpread = true;
			break;
		case FBullet.Type.Firework:
			Utl.setSpriteFit(this.spriteBody, "scenes_Firework");
			this.spriteBody.transform.localScale *= 0.8f;
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.isRotation = true;
			this.isSpread = false;
			break;
		case FBullet.Type.RapidfireArrow:
			Utl.setSpriteFit(this.spriteBody, "scenes_RapidfireArrow");
			this.spriteBody.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			this.isRotation = true;
			this.isSpread = false;
			break;
		}
		// Until fireNow sets isFirNow, Update does nothing.
		base.Invoke("fireNow", delayTime);
	}
	private void fireNow()
	{
		try
		{
			// If the source is gone, the bullet never flies and the callback is never called.
			if (this.fromUnit == null)
			{
				return;
			}
			base.transform.localPosition = this.fromUnit.transform.localPosition + new Vector3((float)this.fromOffset.x, (float)this.fromOffset.y, 0f);
			// The start point is captured once, so later moves of the source do not affect the
			// flight.
			this.mFromPos = this.fromUnit.transform.localPosition + new Vector3((float)this.fromOffset.x, (float)this.fromOffset.y, 0f);
			this.isFirNow = true;
			// Runs one step right away so the bullet is placed before it is next drawn.
			this.Update();
		}
		catch (Exception ex)
		{
			Debug.LogError(ex.ToString());
			TaklingData.self.OnError(ex.ToString());
		}
	}
	private void Update()
	{
		if (this.isFirNow)
		{
			// A target that is gone or destroyed (Unity's == treats destroyed objects as null)
			// ends the flight without the hit sound.
			if (this.toUnit == null)
			{
				this.isFirNow = false;
				this.finish();
			}
			else
			{
				if (this.toUnit != null)
				{
					this.toPos = this.toUnit.transform.localPosition + new Vector3((float)this.toOffset.x, (float)this.toOffset.y, 0f);
				}
				this.mDistance = this.toPos - this.mFromPos;
				Vector3 vector = this.mDistance;
				vector.z = 0f;
				Vector3 zero = Vector3.zero;
				// Progress falls with distance: lerps between 10 and 30 over distance per frame of a
				// 30 frames per second run, scaled by the frame's time, mSpeed and playback speed;
				// z is dropped so depth does not slow it.
				this.time += Mathf.Lerp(10f * (1f / vector.magnitude) * this.mSpeed, 30f * (1f / vector.magnitude) * this.mSpeed, Time.deltaTime * this.mSpeed * 1f / vector.sqrMagnitude) * SCfg.self.battle.playSpeed * Time.deltaTime * 30f;
                // For example, at distance 100 with mSpeed 0.5 the lerp runs from 0.05 to 0.15
                // with a near-zero t, so at 30 fps each frame adds about 0.05 and the hit comes
                // after about 18 frames. speedCurve turns progress into the share of the full
                // distance covered.
                zero = this.mFromPos + this.mDistance * speedCurve.Evaluate(this.time);
				switch (this.type)
				{
				case FBullet.Type.arrow:
				case FBullet.Type.fireArrow:
				case FBullet.Type.Cannonball:
				case FBullet.Type.CannonballSmall:
				case FBullet.Type.fireball:
				case FBullet.Type.RapidfireArrow:
					// Lifts y by the curve times 20 so the shot arcs on screen.
					zero.y += this.heightCurve.Evaluate(this.time) * 20f;
					break;
				case FBullet.Type.stone:
				case FBullet.Type.stoneAdvanced:
				case FBullet.Type.Firework:
					zero.y += this.heightCurve_parabolic.Evaluate(this.time) * 20f;
					break;
				}
				this.doLateUpdate();
				// Lightning stays at the source and is stretched toward the target in doLateUpdate
				// instead.
				if (this.type != FBullet.Type.ightning)
				{
					base.transform.localPosition = zero;
				}
				if (this.time >= 0.9f)
				{
					this.isFirNow = false;
					NGUITools.PlaySound(this.hurtAudioClip, 0.5f);
					this.finish();
				}
				// Reactivates the object once it is in flight, which also undoes an earlier finish
				// that hid it.
				if (this.isFirNow && !base.gameObject.activeSelf)
				{
					NGUITools.SetActive(base.gameObject, true);
				}
			}
		}
	}
	/// <summary>
	/// Moving the bullet back under the battle object detaches it from wherever it was parented
	/// during the flight. The callback gets the bullet itself.
	/// </summary>
	private void finish()
	{
		base.gameObject.SetActive(false);
		base.transform.parent = SCfg.self.battle.transform;
		if (this.finishCallback != null)
		{
			this.finishCallback(this);
		}
	}
	private void doLateUpdate()
	{
		if (this.isFirNow)
		{
			if (this.isSpread)
			{
				// Frame is time * 10 + 1, so time 0.25 gives frame 3. Frames past spriteCount are
				// skipped, so a 6-frame set holds its last frame from time 0.5 on, and
				// oldSpriteNum avoids setting the same frame twice.
				int num = (int)(this.time * 10f) + 1;
				if (num <= this.spriteCount && num != this.oldSpriteNum)
				{
					Utl.setSpriteFit(this.spriteBody, this.spriteName + num);
					this.oldSpriteNum = num;
				}
			}
			if (this.type == FBullet.Type.fireball)
			{
				// The fireball grows from nothing to its sprite's full outer size as speedCurve
				// rises, capped at 1.
				Vector3 one = Vector3.one;
				one.x = (float)this.spriteBody.sprite.outer.width;
				one.y = (float)this.spriteBody.sprite.outer.height;
				float num2 = this.speedCurve.Evaluate(this.time);
				num2 = ((num2 <= 1f) ? num2 : 1f);
				this.spriteBody.transform.localScale = one * num2;
			}
			if (this.isRotation && this.toUnit != null && !this.toUnit.isDead)
			{
				Vector2 from = new Vector2(base.transform.localPosition.x, base.transform.localPosition.y);
				Vector2 to = new Vector2(this.toUnit.transform.localPosition.x, this.toUnit.transform.localPosition.y) + this.toOffset;
				// Turns the bullet to face the target's offset point; rotation stops once the
				// target is dead.
				float z = 180f - Utl.calculateAngle(from, to);
				base.transform.localEulerAngles = new Vector3(0f, 0f, z);
			}
			if (this.type == FBullet.Type.ightning)
			{
				// Cycles the lightning frames 1 to 8 on each update and stretches its y-scale to
				// the distance from the start point to the target, without the target offset.
				this.index++;
				this.index = ((this.index <= 8) ? this.index : 1);
				this.spriteBody.spriteName = this.spriteName + this.index;
				Vector3 localScale = this.spriteBody.transform.localScale;
				localScale.y = Vector2.Distance(this.mFromPos, this.toUnit.transform.localPosition);
				this.spriteBody.transform.localScale = localScale;
			}
		}
	}
}
