/*
 * Checks the first launch: the loading scene's progress text, its ad flags and console message,
 * and its switch to the menu with the ads manager kept. Then it checks the first-run profile's
 * name rules and the switch into the tutorial scene.
 */
using UnityEngine;
using Xunit;

public class LoadingAndProfileTests : GameTest
{
    [Fact]
    public void LoadingScreenTurnsEveryAdFlagOnAndOpensTheMenu()
    {
        // Only a couple of 0.02 s frames have run, so the loading scene is still showing.
        Do("wait 0.05");
        Assert.Equal("Loading", Engine.currentScene);
        Assert.Contains("text=\"Loading: ", Show("m_Text"));
        Assert.All(AdsManager.instance._BoleanValues, flag => Assert.True(flag.value));
        Assert.Contains("Starting Loading Scene", Out.ToString());
        Do("wait 1");
        Assert.Equal("Menu", Engine.currentScene);
        Assert.True(AdsManager.instance, "the ads manager is kept across the load");
    }

    [Fact]
    public void FirstRunProfileRefusesBadNamesThenSavesAndStartsTheTutorial()
    {
        Do("wait 1");
        Assert.Contains("active=true", Show("profile_panel"));

        Do("click Userprofiler.saveButton");
        Assert.Contains("\"Filed is Empty Enter your Name\"", Show("messageText"));
        Assert.Contains("color=RGBA(1, 0.4, 0.4, 1)", Show("InputField"));

        Do("type nameText Al", "click Userprofiler.saveButton");
        Assert.Contains("\"Name should between 3 to 7 words\"", Show("messageText"));
        // "Alexandr" has eight letters, one past the allowed seven.
        Do("type nameText Alexandr", "click Userprofiler.saveButton");
        Assert.Contains("\"Name should between 3 to 7 words\"", Show("messageText"));
        Assert.False(PlayerPrefs.HasKey("username"));

        Do("type nameText Alice", "click Userprofiler.saveButton");
        Assert.Equal("Alice", PlayerPrefs.GetString("username"));
        Assert.Contains("active=false", Show("profile_panel"));
        Assert.Contains("active=true", Show("loading"));
        Do("wait 4");
        // After a valid first save the tutorial scene "after" loads with Level1 active and level 1
        // selected.
        Assert.Equal("after", Engine.currentScene);
        Assert.Contains("active=true", Show("Level1"));
        Assert.Equal(1, LevelSelection.instance.currentLevel);
    }
}
