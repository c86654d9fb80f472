/*
 * A shop screen based on ShopWindow that adds only a reference to the main menu window and
 * overrides none of the button actions.
 */
using Chartboost;
using UnityEngine;

public class ShopWindowIaps : ShopWindow
{
    public MainMenuWindowNew mainMenuWindowNew;
}
