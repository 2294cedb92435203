/*
 * Scrolling end-credits screen: the constructor fills in the credit lines, each Update advances
 * the scroll through the base class, and an Interrupt click pauses the game and opens a popup with
 * a choice to close it or go to the main menu.
 */
using AdventureLib;
using PixelEngine;

namespace Candy;

public class EndCredits : ScrollingCredits
{
    public EndCredits()
    {

        Credits = new string[]
        {
            "Candy, Please!",
            null,
            null,
            "A Brightleaf Studio Game",
            "http://brightleafstudio.example",
            "Facebook: BrightleafStudio",
            "Twitter: @BrightleafStudio",
            null,
            null,
            "Programming and Audio:",
            "Alex Marlowe",
            null,
            "Art and Game Design:",
            "Alex Marlowe",
            "Dana Whitfield",
            null,
            "Font:",
            "Ren Takeda",
            "",
            "Playtesting:",
            "Pixelwren",
            "Tilehopper",
            "Roundplums",
            "Sam Kettering",
            "",
            "Thanks to the following\nFreesound users:",
            "BeepSmith",
            "wirefox",
            "Moondrift",
            "xr519",
            "ghostrunner7",
            "The Marquis",
            "gableworth",
            "meridian208",
            "Robin2Day",
            "mlok",
            "tonwerk",
            "samplesbyeli",
            "Sardinia_T",
            "hexaloop",
            "pavl9k"
        };
    }

    public void ShowCreditInterrupt()
    {
        // Pausing first lets the Close button's ResumeGame undo it, while the Main Menu button
        // opens the pause menu without resuming.
        PixGame.Instance.PauseGame();
        AdventureGameState.Instance.ShowPopup("Thanks for playing!\n\nIf you haven't already, be sure\nto check out our other games!", new DialogInput[]
        {
            new DialogInput{Text="Close", ButtonName="ContinueOrBack", Action=PixGame.Instance.ResumeGame, CloseOnInput=true},
            new DialogInput{Text="Main Menu", ButtonName="VisitWebsite", CloseOnInput=true, Action=AdventureGame.Instance.ShowPauseMenu},
        });
    }

    public override void Update(float secondsElapsed)
    {
        // Scrolling advances before the interrupt check, so this frame's scroll step still happens
        // when the popup opens.
        base.Update(secondsElapsed);

        if (PixGame.InputManager.WasClicked("Interrupt"))
        {
            ShowCreditInterrupt();
            // Pressed state is cleared after the popup opens so the same press is not read again
            // as input.
            PixGame.InputManager.ClearPressed();
        }
    }
}
