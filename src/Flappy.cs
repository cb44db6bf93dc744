/*
 * Controls the player bird. process reads taps each frame and turns the vertical velocity into a
 * target tilt. processFixed holds the bird near its start x and spins the body toward that tilt.
 * FlappyCollisionNotifier and ExtensionCrown report contacts to notifyOnContact and
 * notifyOnTrigger. There, obstacles reduce Energy, which doubles as a shield shown by rings, and
 * the floor kills the bird. Some bonuses are consumed through notifyOnTrigger.
 */
using UnityEngine;

public class Flappy : Proto
{
    public Rigidbody2D Body;
    public Rigidbody2D[] Feathers;
    public GameObject BodySprite;
    public GameObject EyeBall;
    public float ForceV = 8;
    public float ForceH;
    public float AttackAngleMax = 25;
    public float AttackAngleMin = -90;
    public float AscentAccelMul = 1000;
    public float DescentAccelMul = 600;
    public float DescentDelay = 0.175f;
    public float DynamicRotationMathMultiplier = 30;
    public float HitInvincibilityDuration = 0.3f;
    public float AllowedPositionLatency = 0.3f;
    public ExtensionCrown extensionCrown;
    public SliderJoint2D extensionCrownJoint;
    private bool Alive = true;
    private int Energy = 1; // reduced with shield's usage
    private int EnergyCapacity = 4;
    private float AttackAngle;
    private float DescentTime;
    private float HitInvincibilityTime;
    private bool Stunned;
    private bool DeathTunePlayed;
    public AttractionField attractionField;
    public Color AttractiveColor;
    public Color RepellingColor;
    public float FieldScaleNear;
    public float FieldScaleFar;
    private bool AttractsBonuses;
    [HideInInspector]
    public float BonusAttractionStrength;
    [HideInInspector]
    public float BonusAttractionRadius;
    public Transform[] ShieldRings;
    public Animation ShieldAnimation;

	void Awake()
    {
        Renderer[] renderers = BodySprite.GetComponentsInChildren<Renderer>();
        foreach (Renderer renderer in renderers)
        {
            Texture t = renderer.material.GetTexture("_MainTex");
            if (t)
                t.mipMapBias = -0.9f; // globally for all bird sprites
        }
    }

    public override void process()
    {
        if (Alive)
        {
            // A flap tap also hides the booster panel.
            if (GSceneGame.tappedFlap())
            {
                GSceneGame.obj.hud.boosterPanel.hide();
                fly();
            }

            if (GSceneGame.tappedBoosters())
                GSceneGame.obj.hud.boosterPanel.toggleBoosters();

            // The invincibility timer only counts down while the bird is alive.
            com.time.dec(ref HitInvincibilityTime);
        }

        // This runs even after death, so the falling bird keeps tilting nose-down.
        velocityToAttackAngle();
    }

	public override void processFixed()
    {
        if (Alive)
        {
            foreach (Rigidbody2D feather in Feathers)
            {
                // Feathers are pushed left at twice the obstacle speed so they trail behind; their
                // vertical motion is kept.
                feather.velocity = new Vector2(-GSceneGame.world.obstacles.Speed * 2, feather.velocity.y);
            }

            // The horizontal velocity acts like a spring toward the start x: being 0.2 units
            // behind gives 2 units per second forward.
            Body.velocity = new Vector2((GSceneGame.obj.FlappyInitialPosition.position.x - Body.transform.position.x) * 10, Body.velocity.y);
            // Falling more than AllowedPositionLatency behind the start x kills the bird, for
            // example when an obstacle holds it back.
            if (Body.transform.position.x < GSceneGame.obj.FlappyInitialPosition.position.x - AllowedPositionLatency)
                die();
        }

        // The turn rate is proportional to the angle error: a target of 25 with a current tilt of
        // 10 gives (25 - 10) × 30 = 450 degrees per second.
        Body.angularVelocity = (AttackAngle - toAttack(Body.transform.rotation.eulerAngles.z)) * DynamicRotationMathMultiplier;
	}

    public bool alive()
    {
        return Alive;
    }

    public bool stunned()
    {
        return Stunned;
    }

    public void fly()
    {
        // The velocity is replaced rather than added to, so each flap gives the same upward speed
        // however fast the bird was falling.
        Body.velocity = new Vector2(ForceH, ForceV);
        GSceneGame.sound.play(GSceneGame.sound.Flap);
    }

    public void disappear()
    {
        // Mode4 uses the white variant of the disappear effect, matching the white bird prefab
        // that FlappyMockup spawns in that mode.
        FlappyDisappear fd = ((GameObject)Instantiate(
            GSceneGame.activeMode().Level == GSceneGame.DifficultyMode.DifficultyLevel.Mode4 ?
            GSceneGame.obj.FlappyDisappearPrefabWhite
            :
            GSceneGame.obj.FlappyDisappearPrefab)).GetComponent<FlappyDisappear>();
        fd.matchAndPlay(this);
        GameObject.Destroy(gameObject);
    }

    private void die()
    {
        Alive = false;
        // Once Alive is false, processFixed stops pinning x, but the rotation control keeps
        // running.
        Body.velocity = new Vector2(0, 0);
    }

    private void dieStunned()
    {
        die();
        Stunned = true;
        EyeBall.animation.Play("Stunned");
    }

    private void velocityToAttackAngle()
    {
        // Rising raises the tilt at AscentAccelMul degrees per second and resets the descent
        // delay. A zero vertical velocity changes neither.
        if (Body.velocity.y > 0)
        {
            DescentTime = 0;
            AttackAngle += Time.deltaTime * AscentAccelMul;
        }
        else if (Body.velocity.y < 0)
        {
            // While falling, the nose stays put for DescentDelay seconds (0.175 by default) before
            // it dips at DescentAccelMul degrees per second.
            if (DescentTime > DescentDelay)
                AttackAngle -= Time.deltaTime * DescentAccelMul;
            else
                DescentTime += Time.deltaTime;
        }
        // The tilt is held between AttackAngleMin and AttackAngleMax, by default -90 (nose
        // straight down) to 25.
        if (AttackAngle > AttackAngleMax)
            AttackAngle = AttackAngleMax;
        else if (AttackAngle < AttackAngleMin)
            AttackAngle = AttackAngleMin;
    }

    private float toAngle(float a)
    {
        if (a < 0)
            return a + 360;
        else
            return a;
    }

    private float toAttack(float a)
    {
        // Maps the 0..360 euler z angle to a signed angle, so 350 becomes -10, which can be
        // compared with AttackAngle.
        if (a > 180)
            return -(360 - a);
        else
            return a;
    }

    public void wearCrown()
    {
        extensionCrown.gameObject.SetActive(true);
    }

    public void loseCrown(Vector2 velocity)
    {
    }

    public void setEnergyFull()
    {
        setEnergy(EnergyCapacity);
    }

    public void setEnergyDefault()
    {
        setEnergy(1);
    }

    public int energy()
    {
        return Energy;
    }

    public int energyCapacity()
    {
        return EnergyCapacity;
    }

    private void setEnergy(int val)
    {
        // The HUD energy bar reads the new value, so it must be set before updateElements runs.
        Energy = val;
        GSceneGame.obj.dialogHUD.energyBar.updateElements();

        foreach (Transform ring in ShieldRings)
            ring.gameObject.SetActive(false); // disable 'em all

        // One ring shows per shield level: Energy 2 shows ring 0, Energy 3 shows ring 1, and
        // Energy 1 or less shows none.
        if (Energy > 1 && Energy <= ShieldRings.Length + 1)
        {
            int index = Energy - 2;
            ShieldRings[index].gameObject.SetActive(true);
        }
        else if (Energy > ShieldRings.Length + 1)
        {
            // Energy above what the rings can show keeps the last ring on. With 3 rings, Energy 5
            // shows ring 2.
            int index = ShieldRings.Length - 1;
            ShieldRings[index].gameObject.SetActive(true);
        }
    }

    private bool shieldActive()
    {
        // Energy 1 is the bare bird, so only a value above 1 can absorb a hit without reaching 0.
        return Energy > 1;
    }

    public void attractBonuses(bool doAttract)
    {
        AttractsBonuses = doAttract;
        // The field's waves are shown only while attraction is on.
        attractionField.Generate = AttractsBonuses;
        adjustAttractorField();
    }

    private void adjustAttractorField()
    {
        // A positive strength makes the waves shrink from the far scale to the near scale in the
        // attractive color. Zero or a negative strength reverses them in the repelling color.
        if (BonusAttractionStrength > 0)
        {
            attractionField.WaveColor = AttractiveColor;
            attractionField.ScaleStart = FieldScaleFar;
            attractionField.ScaleEnd = FieldScaleNear;
        }
        else
        {
            attractionField.WaveColor = RepellingColor;
            attractionField.ScaleStart = FieldScaleNear;
            attractionField.ScaleEnd = FieldScaleFar;
        }
    }

    public bool attractsBonuses()
    {
        return AttractsBonuses;
    }

    public void notifyOnContact(GameObject sender, Collision2D col)
    {
        if (sender == Body.gameObject)
        {
            // The exact == 0 test works because com.time.dec clamps the timer to 0. Any hit while
            // the timer runs is ignored.
            if (col.collider.tag == "Obstacle" && alive() && HitInvincibilityTime == 0)
            {
                GSceneGame.shakeCamera();
                GSceneGame.sound.play(GSceneGame.sound.ObstacleHit);
                EyeBall.animation.Play("Hit");
                EyeBall.animation.PlayQueued("Blink");
                // The shield animation plays only if the shield was up before this hit takes
                // energy away.
                if (shieldActive())
                    ShieldAnimation.Play();
                // At default Energy 1 one hit reaches 0 and stuns the bird; with full Energy 4 the
                // bird survives three hits.
                setEnergy(Energy - 1);
                if (Energy <= 0)
                    dieStunned();
                else
                    HitInvincibilityTime = HitInvincibilityDuration;
            }
            // Hitting the floor kills the bird and destroys it.
            if (col.collider.tag == "Floor")
            {
                GSceneGame.shakeCamera();
                GSceneGame.sound.play(GSceneGame.sound.GroundHit);
                die();
                Destroy(gameObject);
            }
            // This runs after both checks, so the death tune plays once for either death. A death
            // from falling behind in processFixed gets its tune at the next body contact.
            if (!alive() && !DeathTunePlayed)
            {
                GSceneGame.sound.play(GSceneGame.sound.DeathTune);
                DeathTunePlayed = true;
            }
        }
        else if (sender == extensionCrown.gameObject)
            loseCrown(col.relativeVelocity);
    }

    public void notifyOnTrigger(GameObject sender, Collider2D collider)
    {
        if (sender == Body.gameObject)
        {
            // The bonus collider may sit on a child object, so the Bonus is looked up through its
            // parents; consume itself ignores repeats.
            if (collider.tag == "Bonus" && alive())
                collider.gameObject.GetComponentInParent<Bonus>().consume(this);
            // Lifeforms are reached through the LifeformCollisionNotifier on the collider's
            // object.
            if (collider.tag == "Lifeform" && alive())
            {
                GSceneGame.sound.play(GSceneGame.sound.LifeformDevoured);
                collider.GetComponent<LifeformCollisionNotifier>().lifeform.consume();
            }
        }
    }

    public void playEyeballStunnedAnimtion()
    {
        // This only resets the Stunned state's playback speed to normal; playback itself starts in
        // dieStunned.
        EyeBall.animation["Stunned"].speed = 1.0f;
    }
}
