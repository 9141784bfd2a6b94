/*
 * Checks the game's NGUI-based scripts: the button enabler, the language-dependent choice of atlas
 * and sprite, the race time bars with their sprite tween, and the inventory example's equip,
 * random-equip and slot-click scripts. The language tests set LANG, which
 * Application.systemLanguage reads, before starting a scene, and the Chinese test sets it back to
 * en_US in finally so that later tests see English.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's NGUI scripts on the NGUI replacement.</summary>
public class NguiTests
{
	[Fact]
	public void TheEnablerTurnsTheWholeButtonOffAndOn()
	{
		Play.Start(GD.SCN_STATION);
		GameObject button = Play.Find("Exit");
		// Turning a button off is expected to disable all four parts (image button, message, sound
		// and collider), and turning it on restores all four.
		UIImageButtonEnabler.EnableImageButton(button, false);
		Assert.False(button.GetComponent<UIImageButton>().enabled || button.GetComponent<UIButtonMessage>().enabled
			|| button.GetComponent<UIButtonSound>().enabled || button.collider.enabled);
		UIImageButtonEnabler.EnableImageButton(button, true);
		Assert.True(button.GetComponent<UIImageButton>().enabled && button.GetComponent<UIButtonMessage>().enabled
			&& button.GetComponent<UIButtonSound>().enabled && button.collider.enabled);
	}

	[Fact]
	public void AChineseSystemPicksTheChineseArt()
	{
		Environment.SetEnvironmentVariable("LANG", "zh_CN.UTF-8");
		try
		{
			Play.Start(GD.SCN_STATION);
			Assert.Equal(Language.LANGUAGE_CHINESE, GD.GetLang());
			UIImageButtonNative native = Play.Get<UIImageButtonNative>("New");
			UIImageButton button = Play.Get<UIImageButton>("New");
			Assert.Equal(native.chineseAtlas, button.target.atlas);
			Assert.Equal(("btnNew_cn", "btnNewPressed_cn"), (button.target.spriteName, button.pressedSprite));
			// The expected widths are 160 plus 4 per character of the sprite name: btnNew_cn has 9
			// characters, giving 196, and stageFailed_cn below has 14, giving 216.
			Assert.Equal(160 + 4 * 9, button.transform.localScale.x);

			native.chineseImageName = null;
			native.chineseAtlas = native.defaultAtlas;
			button.target.spriteName = "kept";
			// With no Chinese image name, Reset leaves the sprite name as it was and still sets
			// the atlas from chineseAtlas, made equal to defaultAtlas here.
			native.Reset();
			Assert.Equal(("kept", native.defaultAtlas), (button.target.spriteName, button.target.atlas));

			Play.Start(GD.SCN_RESULT);
			UISpriteNative failed = Play.Get<UISpriteNative>("StageFailed");
			UISprite sprite = failed.GetComponent<UISprite>();
			Assert.Equal((failed.chineseAtlas, "stageFailed_cn", 160f + 4 * 14), (sprite.atlas, sprite.spriteName, sprite.transform.localScale.x));
			failed.chineseImageName = null;
			sprite.spriteName = "kept";
			failed.Reset();
			Assert.Equal("kept", sprite.spriteName);
		}
		finally
		{
			Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		}
	}

	[Fact]
	public void OtherLanguagesPickTheDefaultArt()
	{
		Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
		Play.Start(GD.SCN_STATION);
		UIImageButton button = Play.Get<UIImageButton>("New");
		Assert.Equal(Play.Get<UIImageButtonNative>("New").defaultAtlas, button.target.atlas);
		Assert.Equal("btnNew", button.target.spriteName);
		Play.Start(GD.SCN_RESULT);
		UISprite sprite = Play.Get<UISprite>("StageFailed");
		Assert.Equal((Play.Get<UISpriteNative>("StageFailed").defaultAtlas, "stageFailed"), (sprite.atlas, sprite.spriteName));
	}

	[Fact]
	public void TheRaceTimeBarsAddUpToFullAndAZeroDurationJumpsToTheEnd()
	{
		Play.Race();
		UIFilledSprite back = Play.Get<UIFilledSprite>("TimeBar"), front = Play.Get<UIFilledSprite>("TimeFront");
		float start = back.fillAmount;
		Engine.Run(6);
		// Six seconds of a 60 s round add 6 / 60 = 0.1 to the back bar's fill to two places, and
		// the two bars sum to 1 to four places.
		Assert.Equal(start + 0.1f, back.fillAmount, 2);
		Assert.Equal(1, back.fillAmount + front.fillAmount, 4);

		// A zero duration is expected to finish at once: back full, front empty and the tween
		// already disabled.
		UITweenSprite tween = UITweenSprite.Begin(back.gameObject, 0, front);
		Assert.Equal((1f, 0f, false), (back.fillAmount, front.fillAmount, tween.enabled));
	}

	static InvEquipment Player() { return Play.Get<InvEquipment>("Player"); }

	[Fact]
	public void EquipItemsEquipsTheListedItemsAndSkipsAnUnknownId()
	{
		Play.Start("inventory");
		Assert.Equal("Sword", Player().GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.NotNull(Play.Find("SwordModel(Clone)"));
		// No EquipItems is expected on the player once the scene has started.
		Assert.Null(Player().GetComponent<EquipItems>());

		EquipItems more = Play.Find("Player").AddComponent<EquipItems>();
		// ID 99 is expected to be skipped without stopping the list, so ID 3 still equips the
		// armor on the next frame, when the new component's Start runs.
		more.itemIDs = new[] { 99, 3 };
		Engine.Frame();
		Assert.Equal("Armor", Player().GetItem(InvBaseItem.Slot.Body).baseItem.name);
	}

	[Fact]
	public void EquipRandomItemEquipsAnItemOfTheFirstDatabase()
	{
		Play.Start("inventory");
		InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body };
		InvGameItem[] before = slots.Select(Player().GetItem).ToArray();
		Program.Command("click Random");
		// Except and Single fail unless exactly one of the three slots changed.
		InvGameItem item = slots.Select(Player().GetItem).Except(before).Single();
		Assert.Contains(item.baseItem, InvDatabase.list[0].items);
	}

	[Fact]
	public void ASlotClickMovesAnItemFromTheBagToTheEquipment()
	{
		Play.Start("inventory");
		// Clicking Bag0 and then Shield is expected to move the shield: the bag label empties, the
		// slot reads Shield and a ShieldModel clone sits under ShieldPoint.
		Program.Command("click Bag0");
		Program.Command("click Shield");
		Assert.Equal("Shield", Player().GetItem(InvBaseItem.Slot.Shield).baseItem.name);
		Assert.Equal(("", "Shield"), (Play.Text("Bag0"), Play.Text("Shield")));
		Assert.Equal("ShieldModel(Clone)", Play.Find("ShieldPoint").transform.GetChild(0).gameObject.name);
	}
}
