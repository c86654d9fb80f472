/*
 * Lets the player pick one option in each of six rows of menu buttons, stores each pick as an
 * integer in PlayerPrefs, and starts the game window from a play button. Awake fills in any
 * missing keys with defaults and paints every row. OnEnable and OnDisable attach and detach one
 * handler per button. Each handler writes its fixed index to its row's key, and SetRenderers then
 * repaints that row from the stored value. On screen, a row shows its selection only by colour:
 * every button is red except the one whose index equals the stored value, which is blue.
 */
using UnityEngine;

public class MainMenuWindow : Window
{
    /// <summary>
    /// Renderers for the bird row, painted blue at index i when the stored "birdChance" equals i,
    /// so entry i must line up with birdButtons[i]. The other five renderer arrays follow the same
    /// pattern with their own keys.
    /// </summary>
    public Renderer[] birdButtonsR;
    public Renderer[] heartButtonsR;
    public Renderer[] voodooButtonsR;
    public Renderer[] pigButtonsR;
    public Renderer[] spearsButtonsR;
    public Renderer[] livesButtonsR;

    /// <summary>
    /// A Click on this element starts the switch to the game window through
    /// HandleInputElementinputAction.
    /// </summary>
    public InputElement playButton;

    /// <summary>
    /// OnEnable subscribes to these clickable elements by fixed index. Pig, heart, voodoo and bird
    /// therefore need at least four entries, spears at least three and lives at least two.
    /// </summary>
    public InputElement[] pigButtons;
    public InputElement[] heartButtons;
    public InputElement[] voodooButtons;
    public InputElement[] birdButtons;
    public InputElement[] spearsButtons;
    public InputElement[] livesButtons;

	// Use this for initialization
	void Awake ()
    {
        // Every button in each row is first reset to red, so only the stored choice ends up blue
        // after the lookups below.
        for (int i = 0; i < pigButtonsR.Length; i++)
        {
            pigButtonsR[i].material.color = Color.red;
        }

        for (int i = 0; i < heartButtonsR.Length; i++)
        {
            heartButtonsR[i].material.color = Color.red;
        }

        for (int i = 0; i < voodooButtonsR.Length; i++)
        {
            voodooButtonsR[i].material.color = Color.red;
        }

        for (int i = 0; i < birdButtonsR.Length; i++)
        {
            birdButtonsR[i].material.color = Color.red;
        }

        for (int i = 0; i < spearsButtonsR.Length; i++)
        {
            spearsButtonsR[i].material.color = Color.red;
        }

        for (int i = 0; i < livesButtonsR.Length; i++)
        {
            livesButtonsR[i].material.color = Color.red;
        }

        // A missing key is created with its default before it is read, so GetInt below returns a
        // value that a handler could also write. The four chance rows default to index 1, and the
        // spears and lives rows default to index 0.
        if (!PlayerPrefs.HasKey("pigChance"))
        {
            PlayerPrefs.SetInt("pigChance", 1);
        }

        // The stored value is used directly as an array index, so it must lie between 0 and
        // Length-1 of the row. For example, a stored pigChance of 1 paints pigButtonsR[1] blue.
        pigButtonsR[PlayerPrefs.GetInt("pigChance")].material.color = Color.blue;

        if (!PlayerPrefs.HasKey("heartChance"))
        {
            PlayerPrefs.SetInt("heartChance", 1);
        }

        heartButtonsR[PlayerPrefs.GetInt("heartChance")].material.color = Color.blue;

        if (!PlayerPrefs.HasKey("voodooChance"))
        {
            PlayerPrefs.SetInt("voodooChance", 1);
        }

        voodooButtonsR[PlayerPrefs.GetInt("voodooChance")].material.color = Color.blue;

        if (!PlayerPrefs.HasKey("birdChance"))
        {
            PlayerPrefs.SetInt("birdChance", 1);
        }

        birdButtonsR[PlayerPrefs.GetInt("birdChance")].material.color = Color.blue;

        // Unlike the four chance rows, spears and lives start on their first button.
        if (!PlayerPrefs.HasKey("spears"))
        {
            PlayerPrefs.SetInt("spears", 0);
        }

        spearsButtonsR[PlayerPrefs.GetInt("spears")].material.color = Color.blue;

        if (!PlayerPrefs.HasKey("lives"))
        {
            PlayerPrefs.SetInt("lives", 0);
        }

        livesButtonsR[PlayerPrefs.GetInt("lives")].material.color = Color.blue;

    }

    /// <summary>
    /// Runs after Awake when the window becomes active. Each += here is paired with a -= in
    /// OnDisable, so enabling the window again does not attach a handler twice and fire it twice
    /// per action.
    /// </summary>
    private void OnEnable()
    {
        playButton.inputAction += HandleInputElementinputAction;

        birdButtons[0].inputAction += birdButtonsInput0;
        birdButtons[1].inputAction += birdButtonsInput1;
        birdButtons[2].inputAction += birdButtonsInput2;
        birdButtons[3].inputAction += birdButtonsInput3;

        heartButtons[0].inputAction += heartButtonsInput0;
        heartButtons[1].inputAction += heartButtonsInput1;
        heartButtons[2].inputAction += heartButtonsInput2;
        heartButtons[3].inputAction += heartButtonsInput3;

        voodooButtons[0].inputAction += voodooButtonsInput0;
        voodooButtons[1].inputAction += voodooButtonsInput1;
        voodooButtons[2].inputAction += voodooButtonsInput2;
        voodooButtons[3].inputAction += voodooButtonsInput3;

        pigButtons[0].inputAction += pigButtonsInput0;
        pigButtons[1].inputAction += pigButtonsInput1;
        pigButtons[2].inputAction += pigButtonsInput2;
        pigButtons[3].inputAction += pigButtonsInput3;

        spearsButtons[0].inputAction += spearsButtonsInput0;
        spearsButtons[1].inputAction += spearsButtonsInput1;
        spearsButtons[2].inputAction += spearsButtonsInput2;

        livesButtons[0].inputAction += livesButtonsInput0;
        livesButtons[1].inputAction += livesButtonsInput1;

    }

    /// <summary>
    /// Removes, one for one, exactly the handlers that OnEnable added, against the same fixed
    /// indices.
    /// </summary>
    private void OnDisable()
    {
        playButton.inputAction -= HandleInputElementinputAction;

        birdButtons[0].inputAction -= birdButtonsInput0;
        birdButtons[1].inputAction -= birdButtonsInput1;
        birdButtons[2].inputAction -= birdButtonsInput2;
        birdButtons[3].inputAction -= birdButtonsInput3;

        heartButtons[0].inputAction -= heartButtonsInput0;
        heartButtons[1].inputAction -= heartButtonsInput1;
        heartButtons[2].inputAction -= heartButtonsInput2;
        heartButtons[3].inputAction -= heartButtonsInput3;

        voodooButtons[0].inputAction -= voodooButtonsInput0;
        voodooButtons[1].inputAction -= voodooButtonsInput1;
        voodooButtons[2].inputAction -= voodooButtonsInput2;
        voodooButtons[3].inputAction -= voodooButtonsInput3;

        pigButtons[0].inputAction -= pigButtonsInput0;
        pigButtons[1].inputAction -= pigButtonsInput1;
        pigButtons[2].inputAction -= pigButtonsInput2;
        pigButtons[3].inputAction -= pigButtonsInput3;

        spearsButtons[0].inputAction -= spearsButtonsInput0;
        spearsButtons[1].inputAction -= spearsButtonsInput1;
        spearsButtons[2].inputAction -= spearsButtonsInput2;

        livesButtons[0].inputAction -= livesButtonsInput0;
        livesButtons[1].inputAction -= livesButtonsInput1;
    }

    /// <summary>
    /// Every action except Click is ignored, so other actions reported by the play button do not
    /// start a window change.
    /// </summary>
    void HandleInputElementinputAction(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            ChangeWindow();
        }
    }

    /// <summary>
    /// Repaints one row from its stored PlayerPrefs value. The row must be one of the six exact
    /// strings, and any other string leaves every renderer unchanged. For example, with heartChance
    /// stored as 2, the heart branch turns heartButtonsR[0] through heartButtonsR[3] red and then
    /// heartButtonsR[2] blue.
    /// </summary>
    void SetRenderers(string row)
    {
        if (row == "bird")
        {
            for (int i = 0; i < birdButtonsR.Length; i++)
            {
                birdButtonsR[i].material.color = Color.red;
            }

            birdButtonsR[PlayerPrefs.GetInt("birdChance")].material.color = Color.blue;

        }
        else if (row == "pig")
        {
            for (int i = 0; i < pigButtonsR.Length; i++)
            {
                pigButtonsR[i].material.color = Color.red;
            }

            pigButtonsR[PlayerPrefs.GetInt("pigChance")].material.color = Color.blue;

        }
        else if (row == "voodoo")
        {
            for (int i = 0; i < voodooButtonsR.Length; i++)
            {
                voodooButtonsR[i].material.color = Color.red;
            }

            voodooButtonsR[PlayerPrefs.GetInt("voodooChance")].material.color = Color.blue;

        }
        else if (row == "heart")
        {
            for (int i = 0; i < heartButtonsR.Length; i++)
            {
                heartButtonsR[i].material.color = Color.red;
            }

            heartButtonsR[PlayerPrefs.GetInt("heartChance")].material.color = Color.blue;

        }
        else if (row == "spears")
        {
            for (int i = 0; i < spearsButtonsR.Length; i++)
            {
                spearsButtonsR[i].material.color = Color.red;
            }

            spearsButtonsR[PlayerPrefs.GetInt("spears")].material.color = Color.blue;

        }
        else if (row == "lives")
        {
            for (int i = 0; i < livesButtonsR.Length; i++)
            {
                livesButtonsR[i].material.color = Color.red;
            }

            livesButtonsR[PlayerPrefs.GetInt("lives")].material.color = Color.blue;

        }
    }

    /// <summary>
    /// Each row handler writes its fixed index to the row's key only on Click, but it calls
    /// SetRenderers for every action, so a non-click action just repaints the row from the value
    /// already stored. Handler n of a row writes n, and SetRenderers then uses n to choose renderer
    /// n.
    /// </summary>
    void birdButtonsInput0(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("birdChance", 0);
        }
        SetRenderers("bird");
    }
    void birdButtonsInput1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("birdChance", 1);
        }
        SetRenderers("bird");
    }
    void birdButtonsInput2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("birdChance", 2);
        }
        SetRenderers("bird");
    }
    void birdButtonsInput3(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("birdChance", 3);
        }
        SetRenderers("bird");
    }

    /// <summary>
    /// The heart handlers store 0 to 3 under "heartChance", matching the four heart buttons
    /// subscribed in OnEnable.
    /// </summary>
    void heartButtonsInput0(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("heartChance", 0);
        }
        SetRenderers("heart");
    }
    void heartButtonsInput1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("heartChance", 1);
        }
        SetRenderers("heart");
    }
    void heartButtonsInput2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("heartChance", 2);
        }
        SetRenderers("heart");
    }
    void heartButtonsInput3(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("heartChance", 3);
        }
        SetRenderers("heart");
    }

    /// <summary>
    /// The pig handlers mirror the bird ones, using the key "pigChance" and the row string "pig".
    /// </summary>
    void pigButtonsInput0(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("pigChance", 0);
        }
        SetRenderers("pig");
    }
    void pigButtonsInput1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("pigChance", 1);
        }
        SetRenderers("pig");
    }
    void pigButtonsInput2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("pigChance", 2);
        }
        SetRenderers("pig");
    }
    void pigButtonsInput3(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("pigChance", 3);
        }
        SetRenderers("pig");
    }

    /// <summary>
    /// The voodoo handlers mirror the bird ones, using the key "voodooChance" and the row string
    /// "voodoo".
    /// </summary>
    void voodooButtonsInput0(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("voodooChance", 0);
        }
        SetRenderers("voodoo");
    }
    void voodooButtonsInput1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("voodooChance", 1);
        }
        SetRenderers("voodoo");
    }
    void voodooButtonsInput2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("voodooChance", 2);
        }
        SetRenderers("voodoo");
    }
    void voodooButtonsInput3(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("voodooChance", 3);
        }
        SetRenderers("voodoo");
    }

    /// <summary>
    /// Only three spears handlers exist, so this window sets "spears" only to 0, 1 or 2.
    /// </summary>
    void spearsButtonsInput0(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("spears", 0);
        }
        SetRenderers("spears");
    }
    void spearsButtonsInput1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("spears", 1);
        }
        SetRenderers("spears");
    }
    void spearsButtonsInput2(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("spears", 2);
        }
        SetRenderers("spears");
    }

    /// <summary>
    /// Only two lives handlers exist, so this window sets "lives" only to 0 or 1.
    /// </summary>
    void livesButtonsInput0(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("lives", 0);
        }
        SetRenderers("lives");
    }
    void livesButtonsInput1(InputElement element, InputElement.InputAction action, IInput input)
    {
        if (action == InputElement.InputAction.Click)
        {
            PlayerPrefs.SetInt("lives", 1);
        }
        SetRenderers("lives");
    }

    /// <summary>
    /// Public, so it can be called from outside this class as well as from the play button's Click
    /// path.
    /// </summary>
    public void ChangeWindow()
    {
        // Camera input is switched off before loading starts and stays off until
        // OnMenuWindowLoaded turns it back on, so it remains disabled for the whole load.
        GlobalCameraInputHandler.SetEnabled(false);
        // The first argument names the window to load as a string, and the second is the callback
        // that receives the loaded GameWindow instance.
        LoadWindow<GameWindow>("GameWindowNew", OnMenuWindowLoaded);
    }

    // this method gets called once the GameWindow is loaded
    private void OnMenuWindowLoaded(GameWindow window)
    {
        // by the time the GameWindow gets loaded, we can safely close this window.
        Close();
        // Re-enables the camera input that ChangeWindow disabled, so these two calls must stay
        // paired if either one moves.
        GlobalCameraInputHandler.SetEnabled(true);
        // LoadGame runs on the new window only after this one has closed and camera input has been
        // restored.
        window.LoadGame();
    }
}
