/*
 * Checks the store, the ads and the music across scene loads through the lines the services print.
 * A cancelled purchase must leave ads on, while the purchase event removes them. The banner must
 * follow pause and resume, and the ads object and the music player must each stay a single
 * instance after the splash is loaded again.
 */
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class ServiceTests {
	[Fact]
	public void remove_ads_asks_the_store_and_only_a_purchase_stops_the_ads(){
		App.load(1);
		string printed = App.run("wait 1", "press Settings_menu.remove_ads_button_action");
		Assert.Contains("[store] buy remove_ad_1149: not paid, purchase cancelled", printed);
		Assert.NotNull(GameObject.Find("remove ads button"));
		Assert.Equal(0, EncryptedPlayerPrefs.GetInt("remove_ad", 0));

		// The purchase event, raised by this test alone.
		StoreEvents.OnMarketPurchase(IAP_Store.NO_ADS_LTVG);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("remove_ad", 0));
		Assert.Null(GameObject.Find("remove ads button"));
		// With remove_ad saved, pausing a game must no longer show a banner.
		App.game(0, 3, 0);
		printed = App.run("wait 1", "key escape");
		Assert.True(Game_Stats.ispause);
		Assert.DoesNotContain("banner shown", printed);
		App.load(1);
	}

	[Fact]
	public void the_banner_shows_on_pause_hides_on_resume_and_menus_and_one_ads_object_lives_on(){
		App.reset();
		App.game(0, 3, 0);
		App.next_tile();
		Assert.Contains("[ads] banner shown", App.run("key escape"));
		Assert.Contains("[ads] banner hidden", App.run("press Pause_Menu.unpause", "wait 1"));
		App.run("key escape");
		Assert.Contains("[ads] banner hidden", App.run("press Pause_Menu.home", "wait 1"));
		// Each interstitial shows once; a later one is shown too.
		App.run("press Ads.show_interstitialad");
		Assert.Contains("[ads] interstitial shown", App.run("press Ads.show_interstitialad"));
		Application.LoadLevel(0);
		App.run("wait 4");
		// Loading the splash again must not add a second object tagged ad.
		Assert.Single(Engine.objects.Where(go => go.tag == "ad"));
	}

	[Fact]
	public void one_music_player_plays_tracks_in_turn_fades_on_pause_and_is_silent_when_off(){
		App.load(1);
		AudioSource music = App.find<AudioSource>("Background music");
		AudioClip track = music.clip;
		// After 31 seconds the player must have moved to another clip and still be playing.
		App.run("wait 31");
		Assert.NotSame(track, music.clip);
		Assert.True(music.isPlaying);

		App.game(0, 3, 0);
		App.run("key escape", "wait 1.5");
		// Pausing fades the music to 0 within 1.5 seconds, and resuming brings it back to 0.5.
		Assert.Equal(0f, music.volume);
		App.run("press Pause_Menu.unpause", "wait 1.5");
		Assert.Equal(0.5f, music.volume);

		App.load(1);
		App.run("toggle music toggle", "wait 31");
		Assert.False(music.isPlaying);
		App.run("toggle music toggle");
		Application.LoadLevel(0);
		App.run("wait 4");
		Assert.Single(Engine.objects.Where(go => go.name == "Background music"));
	}
}
