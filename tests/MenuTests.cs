/*
 * Exercises the menu scene (level 0) and the way back to it from a paused fight: sub-screens and
 * Cancel, selection sounds, quitting, and the two-player ready screen that loads the arena.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SubScreenOpensAndCancelReturnsToMainMenu()
    {
        Run run = new Run(0);
        run.Lines("", "Menu.Credits(true)");
        Assert.True(run.Active("Menu/Credits"));
        Assert.False(run.Active("Menu/MainMenu"));
        // The credits music is started by hand so that Cancel has something to stop.
        run.Get<AudioSource>("Menu/sCredit").Play();
        run.Lines("Cancel");
        Assert.True(run.Active("Menu/MainMenu"));
        Assert.False(run.Active("Menu/Credits"));
        Assert.Equal(1, run.Printed("Stop sCredit"));
        Assert.Equal(1, run.Printed("Play sMenu"));
        Assert.Equal(1, run.Printed("Play sUnselect"));
        run.Lines("Menu.QuitGame");
        Assert.True(Host.quit);
    }

    [Fact]
    public void SelectionChangePlaysMoveSoundOnceNotWhilePlaying()
    {
        Run run = new Run(0);
        run.Lines("", "EventSystem.SetSelectedGameObject(Menu/MainMenu/TutoButton)", "EventSystem.SetSelectedGameObject(Menu/MainMenu/CreditsButton)");
        // Two selection changes on consecutive frames yield only one move sound.
        Assert.Equal(1, run.Printed("Play sMenuDeplacement"));
    }

    [Fact]
    public void MainMenuFromPauseLoadsMenuUnpaused()
    {
        Run run = new Run(1);
        run.Lines("StartPlayer1", "PauseMenu.MainMenu");
        // Loading the menu also restores time scale 1 and clears the pause flag.
        Assert.Equal(1, run.Printed("LoadLevel 0"));
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Player.paused);
        Assert.True(run.Active("Menu/MainMenu"));
    }

    [Fact]
    public void BothReadyThenStartLoadsArenaOneSecondLater()
    {
        Run run = new Run(0);
        run.Lines("Menu.NewGame(true)", "Player1Vertical");
        Assert.True(run.Active("Menu/NewGame/P1Ready"));
        Assert.False(run.Active("Menu/NewGame/P1Wait"));
        Assert.Equal(1, run.Printed("Play selectP1"));
        Assert.False(run.Active("Menu/NewGame/Start"));
        run.Lines("Player2Vertical");
        Assert.True(run.Active("Menu/NewGame/Start"));
        run.Lines("StartPlayer2");
        Assert.Equal(1, run.Printed("Play fight"));
        // The fight sound plays at once; the arena loads after frame 45 and by frame 55, about one
        // second at the 50 frames a second that Pickups' two seconds for 100 frames implies.
        run.Frames(45);
        Assert.Equal(0, run.Printed("LoadLevel 1"));
        run.Frames(10);
        Assert.Equal(1, run.Printed("LoadLevel 1"));
        Assert.True(run.Exists("Player1"));
    }

    [Fact]
    public void ReadyAgainUnreadiesAndHidesStart()
    {
        Run run = new Run(0);
        // A second Player1Vertical unreadies Player1, so Start hides and StartPlayer1 starts
        // nothing.
        run.Lines("Menu.NewGame(true)", "Player1Vertical Player2Vertical", "Player1Vertical", "StartPlayer1");
        Assert.False(run.Active("Menu/NewGame/P1Ready"));
        Assert.True(run.Active("Menu/NewGame/P1Wait"));
        Assert.False(run.Active("Menu/NewGame/Start"));
        Assert.Equal(1, run.Printed("Play unselect"));
        Assert.Equal(0, run.Printed("Play fight"));
    }
}
