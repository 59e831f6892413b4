/*
 * Plays the example end to end through Host.Run, the same route as typed lines, and asserts on
 * scene objects, saved prefs and the captured console output. The constructor clears the saved
 * prefs, the stick and every object, sends Console output to this test's own writer, and only then
 * starts the menu. Objects are looked up by name in Engine.objects, so hidden ones are found too,
 * and timed checks count frames at 30 a second through the wait command.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's menu scene anew and plays it with the commands a user types.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test collects its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Engine.axes.Clear();
        // Destroys objects kept by DontDestroyOnLoad as well, which a scene load would keep; this
        // runs before Console.SetOut, so the destroyed messages go to the previous writer.
        foreach (GameObject o in Engine.objects.ToList()) UnityEngine.Object.Destroy(o);
        Console.SetOut(output);
        Host.Start();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Host.Run(line);
    }

    /// <summary>
    /// Gives null for an absent object, where Host's Find throws; SwitchingChoosingAndRemovingItems
    /// relies on that with Assert.Null.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);
    static bool Shown(string name) => Find(name).activeSelf;
    static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
    static float PlayerZ() => Find("Player").transform.position.z;

    [Fact]
    public void ChosenLevelStarts()
    {
        Run("PlayLevel 2");
        Assert.True(Shown("Level2") && Shown("Rope") && Shown("LevelStartPanel"));
        Assert.False(Shown("Level1") || Shown("Bridge"));
        // The player is moved to the Level2Start marker that MakeLevel placed.
        Assert.Equal("(-3.00, 0.00, 12.00)", Find("Player").transform.position.ToString());
        Run("LevelStartOk");
        Assert.False(Shown("LevelStartPanel"));
        Assert.Contains("Sound: Click at 1", output.ToString());
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Run("PlayLevel 1", "Escape");
        Assert.True(Shown("PausePanel"));
        Assert.Equal(0.001f, Time.timeScale);
        Run("Escape");
        Assert.False(Shown("PausePanel"));
        Run("Escape", "Resume");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LKeyEndsLevelKeepsHighestSavedAndBlocksPause()
    {
        Run("PlayLevel 2", "L", "Escape");
        Assert.True(Shown("SuccessPanel"));
        Assert.False(Shown("PausePanel"));
        Assert.Contains("Sound: LevelSuccess at 1", output.ToString());
        // Completing level 1 after level 2 leaves the saved highest level at 2.
        Run("Menu", "PlayLevel 1", "L");
        Assert.Equal(2, PlayerPrefs.GetInt("Level", 0));
    }

    [Fact]
    public void InteractingWithLastObjectiveEndsLevelFourSecondsLater()
    {
        Run("PlayLevel 1", "enter Door");
        Assert.True(Shown("InteractButton"));
        // Wait 3.8 runs 114 frames, under the 120 frames of four seconds even with the Interact
        // frame added; wait 0.3 adds 9 more, taking the count past 120.
        Run("Interact InteractButton", "wait 3.8");
        Assert.False(Shown("InteractButton") || Shown("SuccessPanel"));
        Run("wait 0.3");
        Assert.True(Shown("SuccessPanel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level", 0));
    }

    [Fact]
    public void LastTargetCountedOnceEndsLevelAfterSlowMotion()
    {
        // The second kill of the same guard must not count.
        Run("PlayLevel 2", "TargetKilled Guard", "TargetKilled Guard");
        Assert.Equal(1, Time.timeScale);
        Run("TargetKilled Door");
        Assert.Equal(0.2f, Time.timeScale);
        // At time scale 0.2 each frame adds only 0.2/30 s to engine time, so timed steps take five
        // times as many frames.
        Run("wait 4");
        Assert.False(Shown("SuccessPanel"));
        Run("wait 0.6");
        Assert.True(Shown("SuccessPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void LevelFailedShowsPanel()
    {
        Run("PlayLevel 1", "LevelFailed", "Escape");
        Assert.True(Shown("FailedPanel"));
        Assert.False(Shown("PausePanel"));
        Assert.Contains("Sound: LevelFail at 1", output.ToString());
    }

    [Fact]
    public void LeavingLevelShowsAdsAndLoadsScenes()
    {
        Run("PlayLevel 2", "NextLevel");
        Assert.Contains("Rewarded video ad shown", output.ToString());
        Assert.True(Shown("LevelsPanel"));
        Run("PlayLevel 2", "Menu");
        Assert.Contains("Interstitial ad shown", output.ToString());
        Assert.False(Shown("LevelsPanel"));
        Run("PlayLevel 2", "NextLevel", "PlayLevel 2", "Menu");
        Assert.Equal(2, output.ToString().Split("Rewarded video ad shown").Length - 1);
        Assert.Equal(2, output.ToString().Split("Interstitial ad shown").Length - 1);
        // Several menu loads must still leave a single AdManager object.
        Assert.Single(Engine.objects, o => o.name == "AdManager");
        Run("PlayLevel 2");
        output.GetStringBuilder().Clear();
        Run("Restart");
        Assert.Contains("Loading scene 1 GameScene\nPlaying level = 2", output.ToString());
    }

    [Fact]
    public void RateGameOpensStore()
    {
        Run("PlayLevel 1", "RateGame");
        Assert.Contains("Opening https://play.google.com/store/apps/details?id=com.example.escapegame", output.ToString());
    }

    [Fact]
    public void SavedVolumeAppliesToSoundsAndSettings()
    {
        Run("PlayLevel 1", "OpenSettings", "slide VolumeSlider 0.5", "SaveSettingsAndClose");
        Assert.False(Shown("SettingsPanel"));
        // PlayerPrefs survive Restart, so GameSettingManager.Start applies the saved 0.5 to
        // AudioListener.volume and the click sound plays at half volume.
        Run("Restart", "OpenSettings");
        Assert.True(Shown("SettingsPanel"));
        Assert.Equal(0.5f, Find("VolumeSlider").GetComponent<Slider>().value);
        Assert.Contains("Sound: Click at 0.5", output.ToString());
    }

    [Fact]
    public void PickingUpStoresItemsUntilFull()
    {
        Run("PlayLevel 1", "enter Pistol", "PickUp PickUpButton", "enter Key", "PickUp PickUpButton");
        Assert.Equal("PistolIcon", Sprite("WeaponSlot0"));
        Assert.Equal("PistolIcon", Sprite("ItemInHand"));
        Assert.Equal("KeyIcon", Sprite("ObjectSlot0"));
        Assert.True(Shown("ObjectSlot0") && Shown("Pistol"));
        Assert.False(Shown("Key") || Shown("PickUpButton"));
        // Five weapons against four slots: the fifth, Axe, gets Inventory full, and the hand keeps
        // Shotgun, the last weapon stored.
        foreach (string weapon in new[] { "Knife", "Rifle", "Shotgun", "Axe" }) Run("enter " + weapon, "PickUp PickUpButton");
        Assert.Equal("Inventory full", Find("NotifierText").GetComponent<Text>().text);
        Assert.Equal("ShotgunIcon", Sprite("ItemInHand"));
    }

    [Fact]
    public void SwitchingChoosingAndRemovingItems()
    {
        Run("PlayLevel 1");
        foreach (string item in new[] { "Pistol", "Knife", "Key", "Map" }) Run("enter " + item, "PickUp PickUpButton");
        Run("Q");
        Assert.Equal("PistolIcon", Sprite("ItemInHand"));
        Assert.False(Shown("Knife"));
        Run("Q", "E", "M");
        Assert.True(Shown("Knife") && Shown("InventoryUI"));
        Run("SelectedObjectFromInventory 0");
        Assert.Equal("KeyIcon", Sprite("ItemInHand"));
        Assert.True(Shown("Key"));
        Assert.False(Shown("InventoryUI") || Shown("Knife"));
        // Removing Key destroys it, and Map moves up into slot 0.
        Run("RemoveItem Key");
        Assert.Null(Find("Key"));
        Assert.Equal("MapIcon", Sprite("ObjectSlot0"));
        Run("RemoveItem Map", "RemoveItem Pistol", "RemoveItem Knife");
        // Shown serves as the predicate: none of the four slots may remain shown.
        Assert.DoesNotContain(new[] { "ObjectSlot0", "ObjectSlot1", "WeaponSlot0", "WeaponSlot1" }, Shown);
    }

    [Fact]
    public void CrouchAndSprintSetSpeedAndCameraFollows()
    {
        Run("PlayLevel 1", "move 0 1");
        float z = PlayerZ();
        Run("wait 1");
        // Walking at 2 units a second for the 30 frames of wait 1 moves 2 units, checked to 3
        // decimal places.
        Assert.Equal(2, PlayerZ() - z, 3);
        Run("PlayerSprintStart");
        z = PlayerZ();
        Run("wait 1");
        Assert.Equal(5, PlayerZ() - z, 3);
        Run("ToggleCrouch");
        Assert.Equal("StandIcon", Sprite("CrouchButton"));
        z = PlayerZ();
        Run("wait 1");
        // Crouching wins over the sprint still held, giving 1.
        Assert.Equal(1, PlayerZ() - z, 3);
        // The camera follows in LateUpdate, after the player's Update of the same frame, at its -4
        // offset on z.
        Assert.Equal(PlayerZ() - 4, Find("Camera").transform.position.z, 3);
        Run("ToggleCrouch");
        Assert.Equal("CrouchIcon", Sprite("CrouchButton"));
    }

    [Fact]
    public void NotificationStaysFourSecondsAndDropsOthers()
    {
        Run("PlayLevel 1", "ShowNotificationText hello", "ShowNotificationText other", "wait 3.8");
        Assert.True(Shown("NotifierText"));
        Assert.Equal("hello", Find("NotifierText").GetComponent<Text>().text);
        Run("wait 0.2");
        Assert.False(Shown("NotifierText"));
        Run("ShowNotificationText again");
        Assert.Equal("again", Find("NotifierText").GetComponent<Text>().text);
    }

    [Fact]
    public void PlayAudioPlaysNamedClipOnly()
    {
        Run("PlayLevel 1", "PlayAudio Footstep 0.5", "PlayAudio Nothing 0.5", "GetLevelManager");
        // The unknown clip name plays nothing, and GetLevelManager's result is printed by Host
        // through Object.ToString.
        Assert.EndsWith("Sound: Footstep at 0.5\nGameManager (LevelManager)", output.ToString().TrimEnd());
    }
}
