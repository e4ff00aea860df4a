/*
 * Three separate checks. Two hero voice lines land on their own AudioSource channels and the older
 * one fades. A hero's Run clip is loaded once and shared by models of the same type.
 * DistanceProgress reports fractions as its current value moves.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static P3Play;

// Hero voices on their own channels, hero animations loaded on first use, the distance progress of a timed item.
public class UtilTests
{
	[Fact]
	public void EachHeroSpeaksOnItsOwnChannelAndTheLastSpeakerFadesOut()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_OptionsPanel");
			// Turning sound on from the options panel is expected to set the sound volume to 1,
			// which channel 0's volume must then match.
			Tap("UI Root/OptionsPanel/SystemSettings_Obj/Invoke_EnableSound");
			Assert.Equal(1f, AudioManager.m_pIns.m_SoundVolume);
			AudioSource[] channels = SoundPlayerController.m_pIns.GetComponents<AudioSource>();
			AudioClip line = SoundPlayerController.m_pIns.PlaySoundByName("BigHead_PickUp1");
			Assert.Equal("PickUp1", line.name.Substring(line.name.IndexOf('_') + 1));
			Assert.Same(line, channels[0].clip);
			Assert.Equal(AudioManager.m_pIns.m_SoundVolume, channels[0].volume);

			AudioClip dad = SoundPlayerController.m_pIns.PlaySoundByName("Dad_PickUp1");
			Assert.Same(dad, channels[1].clip);
			// After 1.2 s the first speaker's channel is at zero volume, while the newer speaker's
			// channel stays at full.
			Program.Wait(1.2f);
			Assert.True(channels[0].volume <= 0f);
			Assert.Equal(1f, channels[1].volume);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void AHerosAnimationIsLoadedOnFirstUseAndSharedByModelsOfTheSameHero()
	{
		TestSupport.FreshGame();
		var models = new List<Animation>();
		for (int i = 0; i < 2; i++)
		{
			var model = new GameObject("ROLE3");
			models.Add(model.AddComponent<Animation>());
			model.AddComponent<Hero>().HeroType = 3;
			// Only Run is played, so Jump below must stay unloaded.
			model.AddComponent<DynamicAnimControl4Hero>().Play("Run");
		}
		Assert.NotNull(models[0].GetClip("Run"));
		Assert.Same(models[0].GetClip("Run"), models[1].GetClip("Run"));
		Assert.Null(models[0].GetClip("Jump"));
	}

	[Fact]
	public void ADistanceProgressRunsFromTheRecordedDistanceToItsCondition()
	{
		// The expected values fit a condition of 100 counted from 250: 300 gives 50/100 = 0.5, and
		// after AddCondition(100), 450 gives 200/200 = 1.
		var progress = new DistanceProgress(100f, 250f);
		var seen = new List<float>();
		progress.OnProgressValueChangeEvent += seen.Add;
		progress.CurValue = 300f;
		Assert.False(progress.IsEnd());
		progress.AddCondition(100f);
		progress.CurValue = 450f;
		Assert.True(progress.IsEnd());
		Assert.Equal(new[] { 0.5f, 1f }, seen);
	}
}
