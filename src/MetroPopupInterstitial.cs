/*
 * Shows a framed interstitial popup with a title, a localized message wrapped at 30, an icon and
 * one action button. It reports the player's choice through two events: the close button raises
 * OnDeclineButtonClicked and the action button raises OnActionButtonClicked.
 */
using System;
using UnityEngine;

public class MetroPopupInterstitial : MetroPopupPage
{
    public event Action OnActionButtonClicked;
    public event Action OnDeclineButtonClicked;

    public MetroPopupInterstitial Setup(string title, string message, string actionText)
    {
        SetStyle(MetroStyle.DefaultWithBackground);
        // Each event is checked for subscribers before it is raised, so the popup also works with
        // none.
        Action closeProc = () => 
        {
            if (OnDeclineButtonClicked != null)
            {
                OnDeclineButtonClicked();
            }
        };
        AddPopupCloseButton(closeProc);

        MetroLayout layout = MetroLayout.Create(Direction.vertical);
        layout.SetStyle(MetroStyle.DefaultFramed);
        Add(layout);

        MetroLabel titleLabel = MetroLabel.Create(title);
        layout.Add(titleLabel);

        string wrappedMessage = message.Localize().Wrap(30);
        MetroWidget messageLabel = MetroLabel.Create(wrappedMessage).SetStyle(MetroStyle.PopupMsg);
        messageLabel.SetMass(2.0f);
        layout.Add(messageLabel);

        MetroIcon spriteIcon = MetroIcon.Create(MenuSpriteID.ICONSINGLEPLAYER);
        spriteIcon.SetMass(3.0f);
        layout.Add(spriteIcon);

        MetroLayout actionRow = MetroLayout.Create(Direction.horizontal);
        layout.Add(actionRow);

        MetroButton actionButton = MetroButton.Create(actionText);
        actionButton.OnButtonClicked += () => 
        {
            if (OnActionButtonClicked != null)
            {
                OnActionButtonClicked();
            }
        };
        actionRow.Add(actionButton);

        return this;
    }

    /// <summary>
    /// Covers 90% of the screen on each axis, centered on the origin. Example: a 1000×600 screen
    /// gives x -450, y -270, width 900 and height 540.
    /// </summary>
    protected override Rect ViewRect()
    {
        return new Rect(-Camera.HalfScreenWidth * 0.9f, -Camera.HalfScreenHeight * 0.9f, 
                           Camera.ScreenWidth * 0.9f, Camera.ScreenHeight * 0.9f);
    }
}
