/*
 * Checks the settings menu: the values its controls show on start, how each control is applied to
 * the mixer, screen, vsync and frame cap, saving to SettingsDataFile.json in the game's folder and
 * reloading on the next start, and how refresh-rate indexes map to frame caps.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Play;

public class SettingsTests
{
    [Fact]
    public void SettingsAppliedAndShownWhenTheMenuStarts()
    {
        var game = Menu();
        var settings = menuSettings.instance;
        Assert.Equal(0, settings.slidervolume.value);
        Assert.Equal("1920x1080", settings.dropdownResolution.options[settings.dropdownResolution.value]);
        Assert.Equal(3, settings.dropdownResolution.options.Count);
        Assert.True(settings.isFullScreen.isOn && settings.vsyncActive.isOn);
        Assert.Equal(1, settings.dropdownRefreshRate.value);
        // A click with a value sets that control to it; the closing frame lets the new frame cap
        // show in the frame time checked below.
        game.Run("click Settings", "click Volume -20", "click FullScreen 0", "click Resolution 0", "click Vsync 0", "click RefreshRate 3", "frames 1");
        game.mixer.GetFloat("volume", out float volume);
        Assert.Equal(-20, volume);
        Assert.Equal(FullScreenMode.Windowed, Screen.fullScreenMode);
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(144, Application.targetFrameRate);
        Assert.Equal(1f / 144, Time.unscaledDeltaTime);
    }

    [Fact]
    public void SettingsSavedAndLoadedAtTheNextStart()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // A first start in an empty folder, with no saved file, sets the frame cap to the screen's
        // current refresh rate.
        Menu(folder);
        Assert.Equal(Screen.currentResolution.refreshRate, Application.targetFrameRate);
        var game = Menu(folder);
        game.Run("click Settings", "click Volume -35", "click Vsync 0", "click RefreshRate 4", "click Save");
        Assert.True(File.Exists(Path.Combine(folder, "SettingsDataFile.json")));
        // A new Game on the same folder reads the saved file back, so both the engine state and
        // the controls should carry the saved values.
        game = Menu(folder);
        game.mixer.GetFloat("volume", out float volume);
        Assert.Equal(-35, volume);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(240, Application.targetFrameRate);
        var settings = menuSettings.instance;
        Assert.Equal(-35, settings.slidervolume.value);
        Assert.False(settings.vsyncActive.isOn);
        Assert.Equal(4, settings.dropdownRefreshRate.value);
    }

    [Fact]
    public void RefreshRateIndexesMapToFrameCapsAndOthersChangeNothing()
    {
        Menu();
        // Index i of this array is the frame cap expected for refresh-rate index i.
        int[] caps = { 30, 60, 75, 144, 240 };
        for (int i = 0; i < caps.Length; i++)
        {
            menuSettings.instance.SetRefreshRate(i);
            Assert.Equal(caps[i], Application.targetFrameRate);
        }
        // Index 5 is past the map, so the cap stays at the 240 set by the last loop step.
        menuSettings.instance.SetRefreshRate(5);
        Assert.Equal(240, Application.targetFrameRate);
    }
}
