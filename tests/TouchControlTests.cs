/*
 * Presses the on-screen joystick, fire, skill, roll and Dao controls with simulated touches and
 * checks SimInput axes and buttons, sprites, scales and the hero's state. The roll cooldown
 * started by StartRoll blocks the fire button and drives the roll mask and percent label.
 */
using UnityEngine;
using Xunit;
using static Play;

public class TouchControlTests
{
	[Fact]
	public void JoystickFollowsTheTouchPastItsDeadZoneAndReleases ()
	{
		NewScene ();
		var joystick = Get<VirtualJoystick> ("Joystick");
		Run ("touch 370 171", "send Joystick OnPress true", "frames 1");
		Assert.Same (joystick.PressSprite, Get<UI2DSprite> ("Joystick").sprite2D);
		Assert.True (On ("Knob"));
		// Vertical is inside its dead zone and cut; Horizontal is clamped to 1.
		Assert.Equal (1, SimInput.GetAxis ("Horizontal"), 3);
		Assert.Equal (0, SimInput.GetAxis ("Vertical"));
		Assert.Equal (60, Get<Transform> ("Knob").localPosition.x, 2);

		// This touch gives axes of 0.4 and -0.6, so the knob turns to atan2(-0.6, 0.4) = -56.31
		// degrees, read as 303.69.
		Run ("touch 226 106", "frames 1");
		Assert.Equal (0.4f, SimInput.GetAxis ("Horizontal"), 2);
		Assert.Equal (-0.6f, SimInput.GetAxis ("Vertical"), 2);
		Assert.Equal (303.69f, Get<Transform> ("Knob").localEulerAngles.z, 1);

		Run ("send Joystick OnPress false", "frames 1");
		Assert.Equal (0, SimInput.GetAxis ("Horizontal"));
		Assert.Equal (0, SimInput.GetAxis ("Vertical"));
		Assert.False (On ("Knob"));
	}

	[Fact]
	public void FireButtonsWaitForACoolingRollAndSwapOrShrink ()
	{
		NewScene ();
		var fire = Get<FireButton> ("Fire");
		// While the roll cools down, pressing fire sets no Fire1 and keeps the release sprite; 121
		// frames later the press works.
		Run ("send Roll StartRoll 4.0", "send Fire OnPress true");
		Assert.False (SimInput.GetButton ("Fire1"));
		Assert.Same (fire.ReleaseSprite, Get<UI2DSprite> ("Fire").sprite2D);
		Run ("frames 121", "send Fire OnPress true");
		Assert.True (SimInput.GetButton ("Fire1"));
		Assert.Same (fire.PressSprite, Get<UI2DSprite> ("Fire").sprite2D);
		Run ("send Fire OnPress false");
		Assert.False (SimInput.GetButton ("Fire1"));
		Assert.Same (fire.ReleaseSprite, Get<UI2DSprite> ("Fire").sprite2D);

		Run ("send Skill OnPress true");
		Assert.Equal (1, SimInput.GetAxis ("Skill"));
		Assert.Equal (0.85f, Get<Transform> ("Skill").localScale.x);
		Run ("send Skill OnPress false");
		Assert.Equal (0, SimInput.GetAxis ("Skill"));
		Assert.Equal (1, Get<Transform> ("Skill").localScale.x);
	}

	[Fact]
	public void RollShowsThePartElapsedUntilItCanRollAgain ()
	{
		NewScene ();
		var roll = Get<RollButton> ("Roll");
		Run ("send Roll StartRoll 4.0", "frames 31");
		// After 31 frames a quarter of the cooldown has elapsed, so the mask fills the remaining
		// 0.75 and the label shows 25%.
		Assert.InRange (Get<UI2DSprite> ("Roll/Mask").fillAmount, 0.74f, 0.75f);
		Assert.Equal ("25%", Get<UILabel> ("Percent").text);
		Assert.False (roll.IsCanRoll ());
		Run ("frames 90");
		Assert.False (On ("Percent"));
		Assert.Equal (0, Get<UI2DSprite> ("Roll/Mask").fillAmount);
		Assert.True (roll.IsCanRoll ());

		Run ("send Roll StartRoll 1.0 4.0");
		// The test expects 75% here, which matches (4.0 - 1.0) / 4.0.
		Assert.Equal ("75%", Get<UILabel> ("Percent").text);
	}

	[Fact]
	public void DaoPressChainsTheMeleeStateUnlessLocked ()
	{
		NewScene ();
		var hero = BattleScene.Instance.GetHero ();
		Run ("send Dao OnPress true");
		Assert.True (SimInput.GetButton ("Dao"));
		var melee = Assert.IsType<HeroMeleeAttackState> (hero.currState);
		Assert.Equal (0, melee.skill);
		Assert.True (melee.chainNextHit);

		// Locking shows Dao/Lock, and a press then sets no button and leaves the state untouched.
		Run ("send Dao OnPress false", "send Dao SetLock true");
		Assert.True (On ("Dao/Lock"));
		hero.currState = new HeroState ();
		Run ("send Dao OnPress true");
		Assert.False (SimInput.GetButton ("Dao"));
		Assert.IsType<HeroState> (hero.currState);

		Run ("send Dao SetLock false");
		// A completed battle still lets the button register but stops the melee state from
		// starting.
		BattleScene.Instance.isComplete = true;
		Run ("send Dao OnPress true");
		Assert.True (SimInput.GetButton ("Dao"));
		Assert.IsType<HeroState> (hero.currState);
	}
}
