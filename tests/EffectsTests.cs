/*
 * Builds each effect component alone on a new GameObject, or loads the menu for its spinner, then
 * steps frames to check scale pulses, rotations and particle lifetimes. It also checks the cleanup
 * each component does when it is stopped, disabled or deactivated.
 */
using UnityEngine;
using Xunit;

/// <summary>The card, chip and particle effects, each on an object of its own.</summary>
public class EffectsTests : GameTest
{
	/// <summary>
	/// Makes a new active object named after the type, so the component's Awake and Start run
	/// before the test steps any frames.
	/// </summary>
	static T Make<T>() where T : Component
	{
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}

	[Fact]
	public void DisplayCardPulsesUntilStopped()
	{
		DisplayCard card = Make<DisplayCard>();
		card.Play();
		Scenes.Frames(10);
		// A scale below 1 after ten frames shows the pulse has begun shrinking the card; Stop must
		// put the scale back to exactly one.
		Assert.True(card.transform.localScale.x < 1);
		card.Stop();
		Assert.Equal(Vector3.one, card.transform.localScale);
	}

	[Fact]
	public void WobblePulsesWithAStarAndRestrictHoldsItStill()
	{
		Wobble wobble = Make<Wobble>();
		// The wobble adds a star as its only child; disabling the wobble removes that child again.
		Assert.Equal("Star(Clone)", wobble.transform.GetChild(0).name);
		Scenes.Frames(5);
		Assert.True(wobble.transform.localScale.x > 1);
		wobble.restrict = true;
		Scenes.Frames(1);
		Assert.Equal(Vector3.one, wobble.transform.localScale);
		wobble.enabled = false;
		Assert.Equal(0, wobble.transform.childCount);
	}

	[Fact]
	public void APokerChipTurnedOffGetsItsDefaultSpriteBack()
	{
		PokerChip chip = Make<SpriteRenderer>().gameObject.AddComponent<PokerChip>();
		chip.defaultSpr = new Sprite();
		chip.GetComponent<SpriteRenderer>().sprite = new Sprite();
		// Deactivating the object swaps the sprite back to the same defaultSpr instance, checked
		// by reference.
		chip.gameObject.SetActive(false);
		Assert.Same(chip.defaultSpr, chip.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void TheMenuSpinnerTurnsTenDegreesAFrame()
	{
		Load(Scenes.Menu);
		Scenes.Frames(8);
		Quaternion turned = GameObject.Find("Spinner").transform.rotation;
		// A z and w of 0.7071 (sin and cos of 45°) make a quarter turn about z.
		Assert.Equal(0.7071f, turned.z, 3);
		Assert.Equal(0.7071f, turned.w, 3);
	}

	[Fact]
	public void AutoRotateTurnsByItsRatePerSecond()
	{
		CFX_AutoRotate rotate = Make<CFX_AutoRotate>();
		rotate.rotation = new Vector3(0, 90, 0);
		Scenes.Frames(30);
		// At 90° a second, a y of 0.7071 is a 90° turn about y, so the 30 frames amount to one
		// second.
		Assert.Equal(0.7071f, rotate.transform.rotation.y, 3);
	}

	[Fact]
	public void ALoopedEffectStopsItsParticlesAndMovementAfterItsDuration()
	{
		CFX_Demo_Translate mover = Make<CFX_Demo_Translate>();
		CFX_AutoStopLoopedEffect stop = mover.gameObject.AddComponent<CFX_AutoStopLoopedEffect>();
		ParticleSystem particles = mover.GetComponent<ParticleSystem>();
		Scenes.Frames(30);
		Assert.True(particles.IsAlive(true));
		Assert.Equal(30f, mover.transform.position.y, 1);
		// By 76 frames in all the looped effect has passed its duration: the particles are dead,
		// the mover is disabled, and the position no longer changes.
		Scenes.Frames(46);
		Assert.False(particles.IsAlive(true));
		Assert.False(mover.enabled);
		float y = mover.transform.position.y;
		Scenes.Frames(10);
		Assert.Equal(y, mover.transform.position.y);
	}

	[Fact]
	public void ADeadEffectIsDestroyedOrOnlyDeactivated()
	{
		CFX_AutoDestructShuriken destroyed = Make<CFX_AutoDestructShuriken>();
		CFX_AutoDestructShuriken deactivated = Make<CFX_AutoDestructShuriken>();
		deactivated.OnlyDeactivate = true;
		Scenes.Frames(30);
		Assert.True(destroyed.gameObject.activeSelf);
		destroyed.GetComponent<ParticleSystem>().Stop(true);
		deactivated.GetComponent<ParticleSystem>().Stop(true);
		Scenes.Frames(20);
		// A destroyed GameObject compares as false through Unity's object conversion; the
		// deactivated one still exists but is inactive.
		Assert.False(destroyed.gameObject);
		Assert.True(deactivated.gameObject);
		Assert.False(deactivated.gameObject.activeSelf);
	}

	[Fact]
	public void TheDemoCameraOrbitsItsCentreUnlessPaused()
	{
		CFX_Demo_RotateCamera orbit = Make<CFX_Demo_RotateCamera>();
		orbit.rotationCenter = new GameObject("Centre").transform;
		orbit.transform.position = new Vector3(10, 0, 0);
		Scenes.Frames(90);
		// Starting at x = 10 around a centre at the origin, a z of -10 means a quarter orbit.
		Assert.Equal(-10f, orbit.transform.position.z, 2);
		CFX_Demo_RotateCamera.rotating = false;
		Scenes.Frames(30);
		// rotating is static, so it is set back before the assertion, which leaves later tests
		// with a running camera even if the check fails.
		CFX_Demo_RotateCamera.rotating = true;
		Assert.Equal(-10f, orbit.transform.position.z, 2);
	}
}
