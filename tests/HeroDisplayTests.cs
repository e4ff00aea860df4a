/*
 * Checks how heroes look on the menus. A booted game shows TuTu on the character panel and steps
 * engine time to follow the eye textures' blink cycle and the idle voice line. The other tests
 * build bare objects to check the texture cache's reference counting, the atlas cache that sprites
 * share, and HeroType's lookups by name, chip and cloth.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// Heroes on the menu panels: idle poses and faces; the texture and atlas caches behind their looks; hero names and kinds.
public class HeroDisplayTests
{
	[Fact]
	public void TheHeroOnTheCharacterPanelBlinksEveryThreeAndAHalfSecondsAndSaysALineEveryEight()
	{
		TestSupport.FreshGame();
		LocalInfoLogic.m_pIns.SetInt("FirstStartGame", 1);
		LocalInfoLogic.m_pIns.SetInt("TutorialProgress", (int)TUTORIAL_STAGE.FINISH);
		// Sound is turned on in the save so that the idle line is really played and shows up on
		// the audio sources.
		LocalInfoLogic.m_pIns.SetInt("SoundState", 1);
		Program.Boot();
		try
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
			CharacterManager.m_pIns.ShowCurHeroModel(HeroType.TuTu, false);
			// The indexer starts at zero while this hero's value is one higher, hence the minus
			// one.
			GameObject tutu = CharacterManager.m_pIns[HeroType.TuTu - 1];
			ExpressionLogic face = tutu.GetComponent<ExpressionLogic>();
			ExpressionSO faces = ExpressionTools.LoadExpression(HeroType.TuTu);

			// At 3.3 s the left eye shows some texture other than the list's first. By 3.6 s, past
			// the 3.5 s mark, it is back on the first texture with a mouth texture from the list,
			// and 0.3 s later it shows the second.
			Engine.Run(3.3f);
			Assert.NotEqual(faces.Tex4EyeLst[0], face.LeftEye.GetComponent<Renderer>().material.mainTexture);
			Engine.Run(0.3f);
			Assert.Equal(faces.Tex4EyeLst[0], face.LeftEye.GetComponent<Renderer>().material.mainTexture);
			Assert.Contains(face.Mouth.GetComponent<Renderer>().material.mainTexture, faces.Tex4MouthLst);
			Engine.Run(0.3f);
			Assert.Equal(faces.Tex4EyeLst[1], face.LeftEye.GetComponent<Renderer>().material.mainTexture);

			// Searches every AudioSource on the sound player for a clip whose name begins with
			// BigHead_Stand.
			Func<bool> saysStand = () => Array.Exists(SoundPlayerController.m_pIns.GetComponents<AudioSource>(), _s => _s.clip != null && _s.clip.name.StartsWith("BigHead_Stand"));
			Assert.False(saysStand());
			// 3.3 + 0.3 + 0.3 + 4.5 = 8.4 s, just past the eight-second line interval.
			Engine.Run(4.5f);
			Assert.True(saysStand());
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ARoleTextureStaysLoadedWhileAnyBodyWearsItAndIsFreedWithTheLast()
	{
		TestSupport.FreshGame();
		GameObject body1 = new GameObject("Body1", typeof(SkinnedMeshRenderer)), body2 = new GameObject("Body2", typeof(SkinnedMeshRenderer));
		// Both bodies load the same name, so the cache hands back one texture object.
		body1.UnloadAndChangeTex("TuTu_Suit2");
		body2.UnloadAndChangeTex("TuTu_Suit2");
		Texture shared = body1.GetComponent<Renderer>().material.mainTexture;
		Assert.Equal("TuTu_Suit2", shared.name);
		Assert.Same(shared, body2.GetComponent<Renderer>().material.mainTexture);

		body1.UnloadAndChangeTex("TuTu_Suit3");
		// body2 still wears TuTu_Suit2, so after body1 switches away the cached copy is the same
		// object. This LoadTex adds its own reference, which the UnloadTex on the next line gives
		// back.
		Assert.Same(shared, Singleton<OptimizeMeshRenderManager>.Instance.LoadTex("TuTu_Suit2"));
		Singleton<OptimizeMeshRenderManager>.Instance.UnloadTex("TuTu_Suit2");
		body2.UnloadAndChangeTex("TuTu_Suit3");
		// Once the last wearer switches away the texture is freed, so a new load yields a
		// different object.
		Assert.NotSame(shared, Singleton<OptimizeMeshRenderManager>.Instance.LoadTex("TuTu_Suit2"));
	}

	[Fact]
	public void SpritesShowingTheSameAtlasShareOneLoadedCopy()
	{
		TestSupport.FreshGame();
		UISprite gold = new GameObject("Gold").AddComponent<UISprite>(), dash = new GameObject("Dash").AddComponent<UISprite>();
		gold.SetSpriteDynamic(ATLAS_TYPE.MAIN_ATLAS, "Icon_Gold", false);
		dash.SetSpriteDynamic(ATLAS_TYPE.ITEM_ATLAS, "Icon_Dash", false);
		Assert.Equal("MainPanelAtlas", gold.atlas.name);
		Assert.Equal("ItemAboutPanelAtlas", dash.atlas.name);
		dash.SetSpriteDynamic(ATLAS_TYPE.MAIN_ATLAS, "Icon_Gem", false);
		// Switching dash to the main atlas reuses the copy already loaded for gold rather than
		// loading another one.
		Assert.Same(gold.atlas, dash.atlas);
		Assert.Equal("Icon_Gem", dash.spriteName);
	}

	[Fact]
	public void HeroKindsComeFromTheirNamesChipsAndClothesAndAnUnknownClothIsAnError()
	{
		Assert.Equal(HeroType.ZhuangZhuang, HeroType.GetTypeByName("ZhuangZhuang"));
		Assert.Equal("ShuaZi", HeroType.GetNameByType(HeroType.ShuaZi));
		// A type number with no hero gives an empty string.
		Assert.Equal(string.Empty, HeroType.GetNameByType(9));
		Assert.Equal(HeroType.TTMother, HeroType.GetRoleTypeByChipType(ChipType.MotherChip));
		Assert.Equal(HeroType.XiaoMei, HeroType.GetRoleTypeByClothType(ChipType.MeiXianCloth_A));
		// A chip that is not a cloth throws a plain Exception.
		Assert.Throws<Exception>(() => HeroType.GetRoleTypeByClothType(ChipType.Coin));
		Assert.Equal("Suits/ShuaZi_Suit3", Singleton<SuitResourceManager>.Instance.GetTexName(HeroType.ShuaZi, 3));
	}
}
