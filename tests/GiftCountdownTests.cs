/*
 * Drives two timed UI pieces through the frame loop. The summer gift test opens the character
 * panel and reads private fields of the panel and its countdown by reflection. It then cuts the
 * remaining seconds to 2 so the countdown reaches zero quickly. The sweep light test builds its
 * own object with two frames and steps engine time.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

// Timed UI: the summer gift's one-minute countdown on the character panel (SummerTimeLimit) and the sweep-light frames (SweepLightManager).
public class GiftCountdownTests
{
	/// <summary>
	/// Reads a private instance field by name. A wrong name makes GetField return null, so the
	/// GetValue call then throws.
	/// </summary>
	static object Field(object _obj, string _name) { return _obj.GetType().GetField(_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_obj); }

	[Fact]
	public void TheSummerGiftCountsDownBySecondsAndItsButtonGoesAtZero()
	{
		SettingsTests.ReturningPlayer();
		HomeTests.BootToHome();
		try
		{
			TestSupport.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			CharacterPanelLogic panel = CharacterPanelLogic.m_pIns;
			panel.UpdateSummerPackageShow(true);
			GameObject button = (GameObject)Field(panel, "summerPackageObj");
			UILabel clock = (UILabel)Field(panel.SummerTL, "lastTimeTxt");
			Program.Wait(1.1f);
			// After about one second of the one-minute countdown, the label reads 59 seconds
			// inside its color markup.
			Assert.Equal("00:[ed3504]59[-]", clock.text);
			Assert.True(button.activeSelf);

			//倒计时的最后两秒
			typeof(SummerTimeLimit).GetField("seconds", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel.SummerTL, 2);
			Program.Wait(2.2f);
			Assert.Equal("00:[ed3504]00[-]", clock.text);
			// At zero the gift button itself is hidden, not just the label stopped.
			Assert.False(button.activeSelf);
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheSweepLightShowsEachFrameInTurnAfterItsWait()
	{
		TestSupport.FreshGame();
		SweepLightManager sweep = new GameObject("SweepLight").AddComponent<SweepLightManager>();
		sweep.SweepLight = new[] { new GameObject("Light1"), new GameObject("Light2") };
		//一秒的等待之后逐帧点亮，每帧 0.1 秒，末帧之后全灭，再等一秒
		Engine.Run(0.9f);
		Assert.False(sweep.SweepLight[0].activeSelf);
		// 0.9 s plus up to 0.3 s brackets the one-second wait. Each following frame must light
		// within 0.12 s, just over its 0.1 s step.
		Assert.True(Engine.RunUntil(() => sweep.SweepLight[0].activeSelf, 0.3f));
		Assert.True(Engine.RunUntil(() => sweep.SweepLight[1].activeSelf, 0.12f));
		Assert.False(sweep.SweepLight[0].activeSelf);
		Assert.True(Engine.RunUntil(() => !sweep.SweepLight[1].activeSelf, 0.12f));
		Engine.Run(0.8f);
		Assert.False(sweep.SweepLight[0].activeSelf);
	}
}
