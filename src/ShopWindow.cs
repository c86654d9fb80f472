/*
 * Base class for shop screens. Each of eight product buttons, an optional back button, and yes and
 * no buttons is wired to a private handler that accepts only DOWN presses and passes on to a
 * protected virtual action that is empty here and meant to be overridden. A single
 * showingDialogBox flag splits input in two: product and back buttons work only while the wooden
 * confirmation dialog is closed, and yes and no only while it is open. ChangeWoodenDialogBoxState
 * is the one place that sets that flag, fills the dialog text and shows or hides the dialog
 * objects.
 */
using UnityEngine;

public class ShopWindow : MonoBehaviour
{
    public GameObject[] woodenDialogBox;

    public GameObject[] backButton;

    public tk2dTextMesh titleOnWoodenDialogBox;

    public tk2dTextMesh costOnWoodenDialogBox;

    /// <summary>
    /// Cleared whenever the dialog closes; nothing in this class sets it true.
    /// </summary>
    public bool ableToAffordUnlimUpgrade;

    /// <summary>
    /// Set true by the "Not enough gems" dialog so a subclass's yes action can send the player to
    /// the gems shop; closing the dialog doesn't clear it or goToCoinsShop.
    /// </summary>
    public bool goToGemsShop;

    public bool goToCoinsShop;

    /// <summary>
    /// Gate shared by every input handler below; only ChangeWoodenDialogBoxState changes it.
    /// </summary>
    public bool showingDialogBox;

    public InputElement btn1;

    public InputElement btn2;

    public InputElement btn3;

    public InputElement btn4;

    public InputElement btn5;

    public InputElement btn6;

    public InputElement btn7;

    public InputElement btn8;

    public InputElement backBtn;

    public InputElement yesBtn;

    public InputElement noBtn;

    /// <summary>
    /// Virtual so subclasses can add their own wiring; an override must call this base version or
    /// the buttons stay unwired.
    /// </summary>
    protected virtual void OnEnable()
    {
        this.btn1.inputAction += this.Button1;
        this.btn2.inputAction += this.Button2;
        this.btn3.inputAction += this.Button3;
        this.btn4.inputAction += this.Button4;
        this.btn5.inputAction += this.Button5;
        this.btn6.inputAction += this.Button6;
        this.btn7.inputAction += this.Button7;
        this.btn8.inputAction += this.Button8;
        // backBtn may be left unassigned; Unity's object-to-bool check skips it then, while every
        // other button must be assigned.
        if (this.backBtn)
        {
            this.backBtn.inputAction += this.BackButton;
        }
        this.yesBtn.inputAction += this.YesButton;
        this.noBtn.inputAction += this.NoButton;
    }

    protected virtual void OnDisable()
    {
        this.btn1.inputAction -= this.Button1;
        this.btn2.inputAction -= this.Button2;
        this.btn3.inputAction -= this.Button3;
        this.btn4.inputAction -= this.Button4;
        this.btn5.inputAction -= this.Button5;
        this.btn6.inputAction -= this.Button6;
        this.btn7.inputAction -= this.Button7;
        this.btn8.inputAction -= this.Button8;
        if (this.backBtn)
        {
            this.backBtn.inputAction -= this.BackButton;
        }
        this.yesBtn.inputAction -= this.YesButton;
        this.noBtn.inputAction -= this.NoButton;
    }

    private void Button1(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Blocked while the dialog is open, so product taps can't stack a second purchase prompt;
        // the other product handlers and the back handler follow the same rule.
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button1Action();
        }
    }

    private void Button2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button2Action();
        }
    }

    private void Button3(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button3Action();
        }
    }

    private void Button4(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button4Action();
        }
    }

    private void Button5(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button5Action();
        }
    }

    private void Button6(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button6Action();
        }
    }

    private void Button7(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button7Action();
        }
    }

    private void Button8(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.Button8Action();
        }
    }

    private void BackButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && !this.showingDialogBox)
        {
            this.BackButtonAction();
        }
    }

    private void YesButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        // Yes and no take the opposite check and only respond while the dialog is showing.
        if (action == InputElement.InputAction.DOWN && this.showingDialogBox)
        {
            this.YesButtonAction();
        }
    }

    private void NoButton(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.DOWN && this.showingDialogBox)
        {
            this.NoButtonAction();
        }
    }

    /// <summary>
    /// Does nothing here; subclasses override these actions to give each button its behaviour.
    /// </summary>
    protected virtual void Button1Action()
    {
    }

    protected virtual void Button2Action()
    {
    }

    protected virtual void Button3Action()
    {
    }

    protected virtual void Button4Action()
    {
    }

    protected virtual void Button5Action()
    {
    }

    protected virtual void Button6Action()
    {
    }

    protected virtual void Button7Action()
    {
    }

    protected virtual void Button8Action()
    {
    }

    protected virtual void BackButtonAction()
    {
    }

    protected virtual void YesButtonAction()
    {
    }

    protected virtual void NoButtonAction()
    {
    }

    /// <summary>
    /// Passes null as the upgrade, so this overload only works with open false or ableToBuy false;
    /// the purchase branch reads the upgrade's name and cost.
    /// </summary>
    protected void ChangeWoodenDialogBoxState(bool open, bool ableToBuy, bool gems)
    {
        this.ChangeWoodenDialogBoxState(open, ableToBuy, gems, null);
    }

    /// <summary>
    /// Opening with ableToBuy true asks to buy the selected upgrade, e.g. cost 300 with gems true
    /// shows "300 gems". Opening with it false shows a not-enough message, sets the matching
    /// go-to-shop flag and asks "Go to shop?". Closing only clears ableToAffordUnlimUpgrade. In
    /// every case the flag is updated first and the dialog objects are shown or hidden last.
    /// </summary>
    protected void ChangeWoodenDialogBoxState(bool open, bool ableToBuy, bool gems, UpgradeDefinition currentUpgradeSelected)
    {
        this.showingDialogBox = open;
        if (open)
        {
            if (ableToBuy)
            {
                // The purchase title uses tighter spacing, -0.07, than the not-enough title,
                // -0.12, which starts with a newline to push its text down a line.
                this.titleOnWoodenDialogBox.lineSpacing = -0.07f;
                this.titleOnWoodenDialogBox.text = "Purchase " + currentUpgradeSelected.nameOfUpgrade + "?";
                if (gems)
                {
                    this.costOnWoodenDialogBox.text = currentUpgradeSelected.cost + " gems";
                }
                else
                {
                    this.costOnWoodenDialogBox.text = currentUpgradeSelected.cost + " coins";
                }
            }
            else
            {
                this.titleOnWoodenDialogBox.lineSpacing = -0.12f;
                if (gems)
                {
                    this.goToGemsShop = true;
                    this.titleOnWoodenDialogBox.text = "\nNot enough gems!";
                }
                else
                {
                    this.goToCoinsShop = true;
                    this.titleOnWoodenDialogBox.text = "\nNot enough coins!";
                }
                this.costOnWoodenDialogBox.text = "Go to shop?";
            }
            // tk2d text needs Commit before the new title and cost show.
            this.titleOnWoodenDialogBox.Commit();
            this.costOnWoodenDialogBox.Commit();
        }
        else
        {
            this.ableToAffordUnlimUpgrade = false;
        }
        // Runs whether the dialog opens or closes, so the dialog objects always match the
        // showingDialogBox flag.
        for (int i = 0; i < this.woodenDialogBox.Length; i++)
        {
            this.woodenDialogBox[i].SetActiveRecursively(open);
        }
    }
}
