/*
 * Checks the small visual and state helper components. Each test builds them with Make, often with
 * a disabled GameWindow and PlayerMovement as context, then advances the host by frames or
 * seconds. It asserts positions, scales, colours, sprites, audio and destruction. Raise fires a
 * private event or method the way GameWindow or an animation would, and Game and Player build the
 * disabled context objects.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class VisualHelpersTests : HostTest
{
	[Fact]
	public void VisualHelpers()
	{
		PlayerPrefs.SetInt("totalCoins", 250000);
		// 480×320 selects the low-resolution layouts checked below.
		EngineHost.SetScreen(480, 320);
		GameWindow game = Game();
		PlayerMovement player = Player(p => { p.birdCoins = 10; p.bonusScoreMultiplier = 2; p.invincible = true; });
		FadeGameObjectAlpha fade = Make<FadeGameObjectAlpha>(f => f.sprites = new[] { f.text2.gameObject.AddComponent<tk2dSprite>() });
		ExpandText expand = Make<ExpandText>(e => e.animTime = 0.5f);
		IdleAnimation idle = Make<IdleAnimation>(i => {
			// Both blink bounds are 1 s and a blink lasts 0.5 s, so the eyes are open after the
			// first frame and closed by 1.2 s below.
			i.minTimeBetweenBlinks = i.maxTimeBetweenBlinks = 1f;
			i.blinkingTime = 0.5f;
			i.spritesToChangeZ = new[] { i.eyesSprite, i.lLegSprite };
			// There is one z scale for two sprites: the helper logs the length mismatch, yet the
			// eyes still get z 4 while the leg keeps 1.
			i.spritesZScale = new[] { 4f };
		});
		ChangeTextForLowRes lowResText = Make<ChangeTextForLowRes>(c => { c.gameObject.AddComponent<tk2dTextMesh>(); c.posToMoveto.position = new Vector3(3, 4, 0); });
		ChangeGuiPositionLowRes lowResGui = Make<ChangeGuiPositionLowRes>(c => c.posToMoveto.position = new Vector3(5, 6, 0));
		CoinsAndGemsText coins = Make<CoinsAndGemsText>(c => c.posCoins2.position = new Vector3(7, 0, 0));
		ChangeMultiplayerLockIconState lockIcon = Make<ChangeMultiplayerLockIconState>();
		ChangeCoinsTextOnBird bird = Make<ChangeCoinsTextOnBird>();
		RecycleBackgroundPosition background = Make<RecycleBackgroundPosition>(r => { r.player = player.transform; r.distanceToShift = 300; });
		RandomXPosition random = Make<RandomXPosition>(r => { r.maxXAddition = 5; r.transform.position = new Vector3(10, 0, 0); });
		InGameObject rock = Make<InGameObject>(o => { o.enabled = false; o.objectType = InGameObject.ObjectType.ROCK; o.inGameObjectManager = Make<InGameObjectManager>(m => m.spawnChanceRock.defaultedValue = 0.3f); });
		Make<ChangeSpawnChance>(c => { c.gameWindow = game; c.transform.parent = rock.transform; });
		TurnOffInvincibilitySound sound = Make<TurnOffInvincibilitySound>(t => t.inGameObject = rock);
		// Marks this rock as the object whose invincibility sound plays, so with the player
		// invincible the sound plays unmuted.
		InGameObject.invincibleSoundPlaying = rock.myInvincibleNumber;
		// x 101 with distanceToShift 300 moves the background to x 300 on the next frame.
		player.transform.position = new Vector3(101, 0, 0);

		EngineHost.Step(1);
		Assert.Equal(0.8f, fade.text.color.a, 3);
		Assert.Equal(0.8f, fade.text2.color.a, 3);
		Assert.Equal(0.8f, fade.sprites[0].color.a, 3);
		Assert.True(idle.animation.IsPlaying("IdleMain"));
		Assert.Equal(idle.eyesSprite.GetSpriteIdByName("eyes_Open"), idle.eyesSprite.spriteId);
		Assert.True(Printed("Incorrect lengths of arrays"));
		Assert.Equal(new Vector3(1, 1, 4), idle.eyesSprite.scale);
		Assert.Equal(new Vector3(1, 1, 1), idle.lLegSprite.scale);
		// At low resolution the text is scaled to 7, committed once, and moved to posToMoveto.
		Assert.Equal(new Vector3(7, 7, 7), lowResText.GetComponent<tk2dTextMesh>().scale);
		Assert.Equal(1, lowResText.GetComponent<tk2dTextMesh>().commitCount);
		Assert.Equal(new Vector3(3, 4, 0), lowResText.transform.position);
		Assert.Equal(new Vector3(5, 6, 0), lowResGui.transform.position);
		// 250000 coins at low resolution put the coins label at posCoins2.
		Assert.Equal(new Vector3(7, 0, 0), coins.coinsText.transform.position);
		Assert.False(lockIcon.renderer.enabled);
		Assert.Equal("+30", bird.textMesh.text);
		Assert.Equal(300f, background.transform.position.x);
		// The start x of 10 plus up to maxXAddition 5.
		Assert.InRange(random.transform.position.x, 10f, 15f);
		Assert.True(sound.audio.isPlaying && !sound.audio.mute);

		// On game start, the child ChangeSpawnChance gives the rock the manager's rock chance,
		// 0.3.
		Raise(game, "StartPlayingEvent");
		Assert.Equal(0.3f, rock.spawnChance);
		player.gamePaused = true;
		Seconds(1.2f);
		Assert.False(sound.audio.isPlaying);
		// Destroyed objects compare equal to null, so fade and expand have removed themselves.
		Assert.True(fade == null && expand == null);
		Assert.Equal(idle.eyesSprite.GetSpriteIdByName("eyes_Closed"), idle.eyesSprite.spriteId);
		Assert.DoesNotContain(EngineHost.output, l => l.Contains("Exception"));
	}

	[Fact]
	public void TextPlacementFollowsLengthAndScreen()
	{
		ScoreRepositioner score = Make<ScoreRepositioner>(r => {
			r.fourCharPos.position = new Vector3(4, 0, 0);
			r.fiveCharPos.position = new Vector3(5, 0, 0);
			r.sixCharPos.position = new Vector3(6, 0, 0);
		});
		foreach (string text in new[] { "123", "1234", "12345", "123456" }) {
			score.textMesh.text = text;
			score.ChangeTextSizeAndPos();
			// Three characters leave the text at x 0, while four, five and six move it to the
			// matching position, whose x the setup set to the length.
			Assert.Equal(text.Length == 3 ? 0 : text.Length, score.textGo.transform.position.x);
		}
		ResizeText resize = Make<ResizeText>(r => { r.maxCharsForNormalScale = 5; r.smallScale = new Vector3(2, 2, 2); r.normalScale = new Vector3(3, 3, 3); });
		resize.text.text = "abcdef";
		// Six characters exceed maxCharsForNormalScale of 5 and give smallScale; five characters
		// give normalScale.
		resize.ResizeCheck();
		Assert.Equal(new Vector3(2, 2, 2), resize.text2.scale);
		resize.text.text = "abcde";
		resize.ResizeCheck();
		Assert.Equal(new Vector3(3, 3, 3), resize.text2.scale);

		CoinsAndGemsText coins = Make<CoinsAndGemsText>(c => { c.posCoins1.position = new Vector3(1, 0, 0); c.posCoins2.position = new Vector3(2, 0, 0); });
		ChangeGuiPositionLowRes gui = Make<ChangeGuiPositionLowRes>(c => c.posToMoveto.position = new Vector3(5, 6, 0));
		ChangeTextForLowRes wide = Make<ChangeTextForLowRes>(c => c.gameObject.AddComponent<tk2dTextMesh>());
		EngineHost.Step(1);
		// At the default screen, 1000 coins keep the label at posCoins1; 1000000 below moves it to
		// posCoins2 at scale 3.
		Assert.Equal(new Vector3(1, 0, 0), coins.coinsText.transform.position);
		Assert.Equal(Vector3.zero, gui.transform.position);
		Assert.Equal(0, wide.GetComponent<tk2dTextMesh>().commitCount);
		PlayerPrefs.SetInt("totalCoins", 1000000);
		coins.PositionTotalCoins();
		Assert.Equal(new Vector3(2, 0, 0), coins.coinsText.transform.position);
		Assert.Equal(new Vector3(3, 3, 3), coins.coinsText.scale);

		EngineHost.SetScreen(480, 320);
		ChangeTextForLowRes white = Make<ChangeTextForLowRes>(c => { c.gameObject.AddComponent<tk2dTextMesh>(); c.brown = false; c.spacing = 0.5f; });
		EngineHost.Step(1);
		// brown false gives white text, and spacing is copied to the mesh.
		Assert.Equal(new Color(1, 1, 1, 1), white.textMesh.color);
		Assert.Equal(0.5f, white.textMesh.spacing);
	}

	[Fact]
	public void PlayerStateHelpers()
	{
		// characterSelected 15 keeps the idle animation and blinking off in the checks below.
		Make<GameWindow>(g => { g.enabled = false; g.characterSelected = 15; });
		PlayerMovement player = Player();
		IdleAnimation idle = Make<IdleAnimation>(i => { i.eyesSprite.spriteId = -1; i.maxTimeBetweenBlinks = 1f; });
		RecycleBackgroundPosition background = Make<RecycleBackgroundPosition>(r => { r.player = player.transform; r.distanceToShift = 300; });
		InGameObject voodoo = Make<InGameObject>(o => o.enabled = false);
		TurnOffInvincibilitySound sound = Make<TurnOffInvincibilitySound>(t => t.inGameObject = voodoo);
		ChangeMultiplayerLockIconState lockIcon = Make<ChangeMultiplayerLockIconState>();
		PlayerPrefs.SetInt("totalCoins", 1000);
		Seconds(1.2f);
		Assert.False(idle.animation.IsPlaying("IdleMain"));
		Assert.Equal(-1, idle.eyesSprite.spriteId);
		Assert.True(sound.audio.mute);
		// 1000 coins without the earnt flag show the lock icon.
		Assert.True(lockIcon.renderer.enabled);
		player.died = true;
		player.transform.position = new Vector3(101, 0, 0);
		EngineHost.Step(1);
		// A dead player does not move the background.
		Assert.Equal(0f, background.transform.position.x);

		InGameObject.invincibleSoundPlaying = voodoo.myInvincibleNumber;
		player.extraLives = 2;
		PlayerPrefs.SetInt("sfx", 0);
		PlayerPrefs.SetInt("earntOverMultiplayerCoinRequirement", 1);
		EngineHost.Step(1);
		// sfx 0 mutes the sound even while this object's invincibility sound is marked as playing.
		Assert.True(sound.audio.mute);
		Assert.False(lockIcon.renderer.enabled);
		PlayerPrefs.SetInt("sfx", 1);
		PlayerPrefs.SetInt("earntOverMultiplayerCoinRequirement", 0);
		EngineHost.Step(1);
		Assert.False(sound.audio.mute);
		// The lock stays hidden after the earnt flag returns to 0.
		Assert.False(lockIcon.renderer.enabled);
		Assert.False(sound.audio.isPlaying);
		player.extraLives = 1;
		EngineHost.Step(1);
		// With one extra life left, the sound is muted again.
		Assert.True(sound.audio.mute);
	}

	[Fact]
	public void FadeExpandAndDestroyTargets()
	{
		GameObject faded = new GameObject("faded");
		FadeGameObjectAlpha fade = Make<FadeGameObjectAlpha>(f => f.goToDestroy = faded);
		FadeGameObjectAlpha still = Make<FadeGameObjectAlpha>(f => f.fadeAtStart = false);
		ExpandText expand = Make<ExpandText>();
		GameObject parent = new GameObject("parent");
		// With goToDestroy null, DestroyGoNow destroys the parent.
		DestroyGameObject own = Make<DestroyGameObject>(d => { d.goToDestroy = null; d.transform.parent = parent.transform; });
		DestroyGameObject other = Make<DestroyGameObject>();
		EngineHost.Step(1);
		Assert.True(expand == null);
		Raise(own, "DestroyGoNow");
		Raise(other, "DestroyGoNow");
		EngineHost.Step(5);
		// The fader destroys its goToDestroy but stays itself; with fadeAtStart false, the other
		// text keeps alpha 1.
		Assert.True(faded == null && fade != null);
		Assert.Equal(1f, still.text.color.a);
		// The parent is gone, while other destroyed its default target, which now reads null, and
		// survives.
		Assert.True(parent == null && other.goToDestroy == null && other != null);
	}

	private static GameWindow Game()
	{
		// Disabled so its own Update does not run, with the start screen marked as showing.
		return Make<GameWindow>(g => { g.enabled = false; g.showingStartScreen = true; });
	}

	private static PlayerMovement Player(Action<PlayerMovement> setup = null)
	{
		return Make<PlayerMovement>(p => { p.enabled = false; p.name = "PlayerMovement-FeetPos"; setup?.Invoke(p); });
	}

	// As GameWindow raises its event (or the engine an animation event).
	private static void Raise(object target, string name)
	{
		// A field-like event is stored in a private field of the same name, so a matching field is
		// invoked as a delegate; otherwise the private method with that name is called with no
		// arguments.
		FieldInfo f = target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
		MethodInfo m = target.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance);
		if (f != null) {
			((Delegate)f.GetValue(target)).DynamicInvoke();
		} else {
			m.Invoke(target, null);
		}
	}
}
