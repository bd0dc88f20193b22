/*
 * Shows the visual for one attack landing on the attacker's target. play exits early if the
 * attacker or target is missing or dead, or if the target already has two or more hit effects
 * counted. Several bullet types are handed to their own effect classes, which are placed just
 * above the target. For any other type, play borrows an EffectHit from the static pool, stores the
 * attacker and raises the target's hurtEfficIndex. Arrow-like types start the "Hit_1" clip.
 * finishPlay lowers the count again and returns the effect to the pool.
 */
using UnityEngine;
using System;
using Toolkit;

public class EffectHit : EffectBase
{
    /// <summary>
    /// Kept so that finishPlay can lower the count on this attacker's target.
    /// </summary>
    private SFUnit attacker;


    public UISprite sprite;
    public TweenAlpha tweenAplha;

    static EffectHitPool effectHitPool = new EffectHitPool();
    public static void play(SFUnit Attacker, Vector3 pos, FBullet.Type type = FBullet.Type.arrow)
    {
        if (Attacker == null || Attacker.isDead || Attacker.target == null || Attacker.target.isDead)
        {
            return;
        }

        // This caps how many pooled hit effects one target shows at once. Each pooled EffectHit
        // raises the count and its finishPlay lowers it, so new ones stop at 2. The delegated
        // effects below neither check the count past this point nor change it.
        if (Attacker.target.hurtEfficIndex > 1)
        {
            return;
        }

        // Delegated effects are placed one unit above the target's transform, not at pos, and play
        // no further part in this method.
        if (type == FBullet.Type.Cannonball)
        {
            EffectBalloon.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            SScreenShakes.play();
            return;
        }
        else if (type == FBullet.Type.CannonballSmall)
        {
            EffectExplosion_1.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            return;
        }
        else if (type == FBullet.Type.wizard_projectile || type == FBullet.Type.ightning || type == FBullet.Type.WizardBlast)
        {
            EffectSmoke_s3.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            return;
        }
        else if (type == FBullet.Type.stone)
        {
            EffectSmoke_s4.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            return;
        }
        else if (type == FBullet.Type.stoneAdvanced)
        {
            EffectZhuangji.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            return;
        }
        else if (type == FBullet.Type.HealerEnergy)
        {
            EffectHealer_rings.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            return;
        }
        else if (type == FBullet.Type.fireball)
        {
            EffectDragon_hit.play(Attacker.target.transform.position + new Vector3(0, 1, 0));
            return;
        }



        EffectHit effect = effectHitPool.borrowObject();
        effect.attacker = Attacker;
        effect.gameObject.transform.parent = SCfg.self.battle.transform;

        effect.gameObject.transform.localScale = Vector3.one;
        effect.gameObject.transform.localEulerAngles = Vector3.zero;

        float ran1 = NumEx.NextInt(-100, 100) / 10f;
        float ran2 = NumEx.NextInt(-100, 100) / 10f;
        
        effect.gameObject.transform.position = pos;
        effect.gameObject.transform.localPosition += new Vector3(ran1, ran2, -50);
        
        // This is matched by the decrement in finishPlay, which never takes the count below 0.
        effect.attacker.target.hurtEfficIndex = effect.attacker.target.hurtEfficIndex + 1;

        // Only these four types start the clip with finishPlay as the callback that ends it.
        switch (type)
        {
            case FBullet.Type.arrow:
            case FBullet.Type.fireArrow:
            case FBullet.Type.Firework:
            case FBullet.Type.RapidfireArrow:
                effect.movieClip.enabled = true;
                effect.sprite.enabled = false;
                effect.gameObject.transform.localScale = Vector3.one;
                effect.movieClip.symbolName = "Hit_1";
                effect.movieClip.movieClip.setSymbolName("Hit_1");
                effect.initAndPlay(effect.finishPlay);
                break;
        }
        // This applies only to the enum member whose value is 0, and only when the attacker is a
        // non-hero SFArcher. It adds an arrow sprite turned to point along the attacker-to-hit
        // direction on the x-z plane.
        if ((int)type == 0 && Attacker.isCharacter && Attacker is SFArcher && !((SFCharacter)Attacker).isHero())
        {
            Vector2 posA = new Vector2(Attacker.transform.position.x, Attacker.transform.position.z);
            Vector2 posT = new Vector2(pos.x, pos.z);
            // Example: if calculateAngle returns 30, angle becomes 150 and the sprite's z rotation
            // becomes 240.
            float angle = 180 - Utl.calculateAngle(posA, posT);
            Utl.setSpriteFit(effect.sprite, "scenes_jian");
            effect.sprite.transform.localEulerAngles = new Vector3(0, 0, angle) + new Vector3(0, 0, 90);
            effect.sprite.enabled = true;
        }

        NGUITools.SetActive(effect.gameObject, true);
    }
    /// <summary>
    /// Tween-finished handler that recycles this effect the same way the clip callback does.
    /// </summary>
    private void onFinishTW(UITweener tween)
    {
        finishPlay(this);
    }
    public void finishPlay(System.Object obj)
    {
        // The count is lowered on the attacker's current target. This is the target it was raised
        // on only if the attacker has not switched targets since play.
        if (attacker != null && attacker.target != null)
        {
            attacker.target.hurtEfficIndex = Mathf.Max(0, attacker.target.hurtEfficIndex - 1);
        }
        if (obj != null)
        {
            NGUITools.SetActive(((EffectHit)obj).gameObject, false);
            effectHitPool.returnObject((EffectHit)obj);
        }
    }
}
