/*
 * Checks how stage 0 reacts to hits on each kind of piece: the enemy scripts trig and trig2, the
 * bombs, the arrow, the door switch, concrete, the splitter, the bullet pack, ball bounces and the
 * aiming scripts. Each test loads the stage with Play.Stage, then hits a piece with the launcher
 * ball through Play.Shoot or with Play.Throw, a SphereRef copy placed 0.6 units left of the target
 * and sent along +x.
 */
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static readonly Vector3 Left = new Vector3 (-0.6f, 0, 0);

	[Fact]
	public void EnemiesDieOnceAndThePatrolWalks ()
	{
		Play.Stage (0);
		GameObject enemy = Play.Find<trig> ().gameObject, ragdoll = Play.Find<trig2> ().gameObject;
		patrol walker = Play.Find<patrol> ();
		Play.Run ("wait 1");
		// After one second the walker is expected at x = 5.5 + 2.3 × 0.5 = 6.65, walking with yaw
		// 90, facing +x; 1.5 s later its yaw is 270, facing −x.
		Assert.Equal (5.5f + 2.3f * 0.5f, walker.transform.position.x, 1);
		Assert.Equal ("walk", walker.animation.playing);
		Assert.Equal (90, walker.transform.eulerAngles.y, 1);
		Play.Run ("wait 1.5");
		Assert.Equal (270, walker.transform.eulerAngles.y, 1);

		// Clicking ppl fires the waiting ball at it; a second later one kill is counted, stage 0's
		// enemycount and killsneeded both read 1, and the trig enemy is solid and moving at speed
		// 6.
		Play.Click ("ppl");
		Play.Run ("wait 1");
		Assert.Equal (1, MainController.kills);
		Assert.Equal (1, MainController.enemycount [0, 0]);
		Assert.Equal (1, MainController.killsneeded [0, 0]);
		Assert.False (enemy.collider.isTrigger);
		Assert.Equal (6, enemy.rigidbody.velocity.magnitude, 2);

		// Polls in 0.01 s steps, at most 60, until the second kill; blood must exist then, be gone
		// 0.3 s later, and the ragdoll 2.7 s after that, Assert.False reading Unity's false for a
		// destroyed object.
		string printed = Play.Click (ragdoll.transform.position);
		for (int frame = 0; frame < 60 && MainController.kills < 2; frame++) {
			printed += Play.Run ("wait 0.01");
		}
		Assert.Contains ("sound: bulletkill", printed);
		Assert.Contains ("LEVEL COMPLETED", printed);
		Assert.NotNull (GameObject.Find ("blood"));
		HingeJoint head = ragdoll.transform.FindChild ("head").hingeJoint;
		Assert.Same (ragdoll.rigidbody, head.connectedBody);
		Assert.Equal (100, head.limits.max);
		Play.Run ("wait 0.3");
		Assert.Null (GameObject.Find ("blood"));
		Play.Run ("wait 2.7");
		Assert.False (ragdoll);
	}

	[Fact]
	public void ASecondHitOnTheSameEnemyCountsNothing ()
	{
		Play.Stage (0);
		Transform enemy = Play.Find<trig> ().transform;
		Play.Throw ("movable", enemy.position + Left, new Vector3 (1, 0, 0));
		Play.Run ("wait 0.3");
		// Exploder is the bomb whose blast reaches the trig enemy in
		// BombsKillAndThrowWhatIsInReach; with that enemy already dead the kill count must stay at
		// 1.
		Play.Throw ("Sphere", GameObject.Find ("Exploder").transform.position + Left, new Vector3 (1, 0, 0));
		Play.Run ("wait 0.3");
		Assert.Null (GameObject.Find ("Exploder"));
		Assert.Equal (1, MainController.kills);
	}

	[Fact]
	public void TrigFailsTheStageWhenTooFewEnemiesAreLeft ()
	{
		Play.Stage (0);
		// Overriding the counts after the load decides the same single kill: enemycount 1 makes it
		// print LEVEL FAILED, killsneeded 1 makes it print LEVEL COMPLETED.
		MainController.enemycount [0, 0] = 1;
		Play.Throw ("movable", Play.Find<trig> ().transform.position + Left, new Vector3 (1, 0, 0));
		Assert.Contains ("LEVEL FAILED", Play.Run ("wait 0.5"));
		Play.Stage (0);
		MainController.killsneeded [0, 0] = 1;
		Play.Throw ("movable", Play.Find<trig> ().transform.position + Left, new Vector3 (1, 0, 0));
		Assert.Contains ("LEVEL COMPLETED", Play.Run ("wait 0.5"));
	}

	/// <summary>Throws the object at the trig2 enemy and returns what it printed; the enemy's
	/// speed after is read from ragdoll.</summary>
	static string HitRagdoll (string name, float speed, out GameObject ragdoll)
	{
		Play.Stage (0);
		ragdoll = Play.Find<trig2> ().gameObject;
		Play.Throw (name, ragdoll.transform.position + Left, new Vector3 (speed, 0, 0));
		return Play.Run ("wait 0.5");
	}

	[Fact]
	public void WhatKillsTheRagdollEnemyAndHowHard ()
	{
		GameObject ragdoll;
		// Worked cases: cardboard at speed 0.4 kills nothing and leaves no rigidbody on the enemy;
		// at 2 it kills with drumsound; a drum at 1 plays drumsound and leaves the enemy at speed
		// 4; a Sphere at 1 plays bulletkill and leaves it at 1.8.
		HitRagdoll ("cardboard", 0.4f, out ragdoll);
		Assert.Equal (0, MainController.kills);
		Assert.Null (ragdoll.rigidbody);
		Assert.Contains ("sound: drumsound", HitRagdoll ("cardboard", 2, out ragdoll));
		Assert.Equal (1, MainController.kills);
		Assert.Contains ("sound: drumsound", HitRagdoll ("drum", 1, out ragdoll));
		Assert.Equal (4, ragdoll.rigidbody.velocity.magnitude, 2);
		Assert.Contains ("sound: bulletkill", HitRagdoll ("Sphere", 1, out ragdoll));
		Assert.Equal (1.8f, ragdoll.rigidbody.velocity.magnitude, 2);
	}

	[Fact]
	public void TheArrowPassesEnemyPartsAndGoesOnAWall ()
	{
		Play.Stage (0);
		Assert.Contains ("sound: arrow", Play.Shoot ("bow_and_arrow", 1));
		GameObject arrow = GameObject.Find ("arrow");
		Play.Run ("wait 0.8");
		Assert.Equal (1, MainController.kills);
		Assert.True (arrow.transform.position.x < -4);
		Play.Run ("wait 0.5");
		Assert.False (arrow);
		Assert.False (Arrow.arrowshoot);
	}
}

public class BombTests
{
	[Fact]
	public void BombsKillAndThrowWhatIsInReach ()
	{
		Play.Stage (0);
		GameObject enemy = Play.Find<trig> ().gameObject, drum = GameObject.Find ("drum");
		// A flight of 0.8 s reaches Exploder, which must be gone, with the trig enemy marked
		// collided, put on layer 10 and moving, and the drum moving too.
		Play.Shoot ("Exploder", 0.8f);
		Assert.Null (GameObject.Find ("Exploder"));
		Assert.True (enemy.GetComponent<trig> ().collided);
		Assert.Equal (10, enemy.layer);
		Assert.NotEqual (Vector3.zero, enemy.rigidbody.velocity);
		Assert.NotEqual (Vector3.zero, drum.rigidbody.velocity);

		Play.Stage (0);
		GameObject bomb = GameObject.Find ("Exploder2"), ragdoll = Play.Find<trig2> ().gameObject;
		// Exploder2 blasts with blastsound and kills the ragdoll enemy, whose leftleg stays hinged
		// to the body; the bomb object stays without renderer or collider, the ragdoll goes within
		// 3 s and the smoke within 2 more.
		Assert.Contains ("sound: blastsound", Play.Shoot ("Exploder2", 0.5f));
		Assert.Equal (1, MainController.kills);
		Assert.Same (ragdoll.rigidbody, ragdoll.transform.FindChild ("leftleg").hingeJoint.connectedBody);
		Assert.False (bomb.renderer.enabled);
		Assert.Null (bomb.collider);
		Assert.NotNull (GameObject.Find ("CFX_SmokeExplosionAlt"));
		Play.Run ("wait 3");
		Assert.False (ragdoll);
		Play.Run ("wait 2");
		Assert.Null (GameObject.Find ("CFX_SmokeExplosionAlt"));
	}

	[Fact]
	public void TheArrowSetsOffTheSecondBomb ()
	{
		Play.Stage (0);
		// At (1, 3.5, 0) Exploder2 is met by the arrow from bow_and_arrow within 1.5 s; the arrow
		// must be gone and the blast must count one kill.
		GameObject.Find ("Exploder2").transform.position = new Vector3 (1, 3.5f, 0);
		string printed = Play.Shoot ("bow_and_arrow", 1.5f);
		Assert.Contains ("sound: blastsound", printed);
		Assert.Null (GameObject.Find ("arrow"));
		Assert.Equal (1, MainController.kills);
	}

	[Fact]
	public void AnEnemyJustOutsideTheRadiusIsUntouched ()
	{
		Play.Stage (0);
		Transform bomb = GameObject.Find ("Exploder").transform, enemy = Play.Find<trig> ().transform;
		// The trig enemy is put 5.35 units right of Exploder; the blast from the thrown Sphere
		// must neither kill it nor give it a rigidbody.
		enemy.position = bomb.position + new Vector3 (5.35f, 0, 0);
		Play.Throw ("Sphere", bomb.position + new Vector3 (-0.6f, 0, 0), new Vector3 (1, 0, 0));
		Play.Run ("wait 0.3");
		Assert.Null (GameObject.Find ("Exploder"));
		Assert.Equal (0, MainController.kills);
		Assert.Null (enemy.rigidbody);
	}
}

public class PieceTests
{
	[Fact]
	public void DoorSwitchOpensTheDoor ()
	{
		Play.Stage (0);
		GameObject door = GameObject.Find ("door");
		Assert.Contains ("sound: wallbounce", Play.Shoot ("doorswitch", 0.4f));
		Assert.Null (GameObject.Find ("doorswitch"));
		Assert.True (door.transform.localScale.y < 1.2f);
		Play.Run ("wait 0.5");
		Assert.False (door);
	}

	[Fact]
	public void ConcreteAbsorbsTheBallAndTheDrumSounds ()
	{
		Play.Stage (0);
		Assert.DoesNotContain ("wallbounce", Play.Shoot ("concrete"));
		Assert.Equal (1, Play.Count ("Sphere"));
		Assert.Contains ("sound: drumsound", Play.Shoot ("drum", 0.6f));
	}

	[Fact]
	public void ForceOppositeClearsTheBallsRotation ()
	{
		Play.Stage (0);
		GameObject fired = GameObject.Find ("Sphere");
		Play.Shoot ("forceopposite", 0.4f);
		Assert.Equal (Quaternion.identity, fired.transform.rotation);
	}

	[Fact]
	public void SplitterMakesTwoMoreBalls ()
	{
		Play.Stage (0);
		// Four Spheres are the fired ball, its two new copies and the replacement at the launcher.
		Play.Shoot ("splitter", 0.5f);
		Assert.Null (GameObject.Find ("splitter"));
		Assert.Equal (4, Play.Count ("Sphere"));
	}

	[Fact]
	public void BulletPackAddsShotsAndANewBallOnlyWhenNoneWasLeft ()
	{
		Play.Stage (0);
		MainController.life [0, 0] = 1;
		// Worked: with 1 shot left the shot leaves 0 and the pack adds 3, giving Bullets 3 and one
		// ball with the ball script; from the default 6 it gives 6 − 1 + 3 = 8.
		Assert.Contains ("Bullets: Bullets 3", Play.Shoot ("bulletpack"));
		Assert.Equal (1, Play.Count ("Sphere"));
		Assert.NotNull (GameObject.Find ("Sphere").GetComponent<ball> ());
		Play.Stage (0);
		Assert.Contains ("Bullets: Bullets 8", Play.Shoot ("bulletpack"));
		Assert.Equal (1, Play.Count ("Sphere"));
	}

	[Fact]
	public void TheBallGoesAfterTheEighthCountedBounce ()
	{
		Play.Stage (0);
		GameObject fired = GameObject.Find ("Sphere");
		// Each pass puts the fired ball at (7.5, 2, 0) moving +x at 15 so it strikes a wall within
		// 0.1 s; it must survive seven counted bounces and be gone after the eighth.
		Play.Shoot ("concrete", 0);
		for (int bounce = 1; bounce <= 8; bounce++) {
			Assert.True (fired);
			fired.transform.position = new Vector3 (7.5f, 2, 0);
			fired.rigidbody.velocity = new Vector3 (15, 0, 0);
			Assert.Contains ("sound: wallbounce", Play.Run ("wait 0.1"));
		}
		Assert.False (fired);
	}
}

public class AimTests
{
	[Fact]
	public void AimHelpersFollowTheMouse ()
	{
		Play.Stage (0);
		Transform hand = Play.Find<RotateHand> ().transform, hand2 = Play.Find<RotateHand2> ().transform;
		// On the 800 pixel wide screen the centre is x = 400: a mouse at 700 turns both hands to
		// yaw 90, one at 100 turns the first to 270.
		Play.Run ("move 700 100");
		Assert.Equal (90, hand.localEulerAngles.y, 1);
		Assert.Equal (90, hand2.localEulerAngles.y, 1);
		float below = hand2.localEulerAngles.x;
		Play.Run ("move 100 100");
		Assert.Equal (270, hand.localEulerAngles.y, 1);
		Play.Run ("move 700 400");
		Assert.NotEqual (below, hand2.localEulerAngles.x);

		Transform looker = Play.Find<NewBehaviourScript> ().transform;
		// Screen (0, 0) maps to the camera position plus (−400, −240) × 10/480 = (−8.33, −5); the
		// looker's forward must point there.
		Vector3 corner = Camera.main.ScreenToWorldPoint (Vector3.zero);
		Assert.True (Vector3.Dot (looker.forward, (corner - looker.position).normalized) > 0.999f);

		Rigidbody pushed = Play.Find<BulletBehaviour> ().rigidbody, aimed = Play.Find<BulletBehaviour2> ().rigidbody;
		Vector3 mouse = Camera.main.ScreenToWorldPoint (new Vector3 (700, 400, 0));
		float aim = Mathf.Atan2 (mouse.y - aimed.transform.position.y, mouse.x - aimed.transform.position.x) * 180 / Mathf.PI;
		Assert.Equal ((aim + 360) % 360, aimed.transform.eulerAngles.z, 1);
		Vector3 toMouse = new Vector3 (mouse.x - aimed.transform.position.x, mouse.y - aimed.transform.position.y, 0).normalized;
		// Two clicks give the pushed body upward speed 4 and the aimed one speed 40 toward the
		// mouse, after which its angle no longer follows the mouse.
		Play.Run ("click 700 400", "click 700 400");
		Assert.Equal (4, pushed.velocity.y, 2);
		Assert.Equal (40, aimed.velocity.magnitude, 1);
		Assert.True (Vector3.Dot (aimed.velocity.normalized, toMouse) > 0.999f);
		float fixedAim = aimed.transform.eulerAngles.z;
		Play.Run ("move 100 100");
		Assert.Equal (fixedAim, aimed.transform.eulerAngles.z);
	}
}
