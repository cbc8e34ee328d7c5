using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the game scene that the host builds, as a player would: frames, touches, keys, buttons
public class JobTests
{
    readonly StringWriter printed = new StringWriter();

    GameController game => GameController.instance;

    public JobTests()
    {
        Console.SetOut(printed);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.Start();
    }

    static void Play(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    [Fact]
    public void StartingAGameSavesDefaultsAndFillsTheHud()
    {
        Play("wait 0.1");
        Assert.Equal("Best: 0m", game.bestDistance.text);
        Assert.Equal("Current: 0m", game.distance.text);
        Assert.Equal("100", game.upgradeText.text);
        Assert.Equal("Increases bat strength by 20%", game.upgradeHintText.text);
        Assert.Equal("Selected", game.batPriceText[0].text);
        Assert.Equal("Selected", game.ballPriceText[0].text);
        Assert.Equal("bat0", game.playerBat.sprite.name);
        Assert.Equal(2f, PlayerPrefs.GetFloat("BBBatBounciness"));
        Assert.False(game.bestScoreObj.activeSelf);
    }
}
