/*
 * Drives one entry of a settings screen: it colours itself by selection state, runs its action
 * when a click or Space press both starts and ends on it, and each frame writes its current value
 * after its authored label. Key rebinding takes two steps shared through GameManager: PlayOption
 * sets acceptKey, then the next key pressed while this entry is still selected is stored by
 * SetKey. Selection is the single GameManager.selectOption value, which hovering sets.
 */
using UnityEngine;

public class OptionProcess : MonoBehaviour
{
  [SerializeField]
  private Option option;
  private TextMesh textMesh;
  /// <summary>
  /// The label as authored; SetText appends a value to it every frame, so the label must be read in
  /// Start before the first SetText.
  /// </summary>
  private string defaultTxt;

  /// <summary>
  /// The mouseActived and keyActived flags record that a press began on this entry, so releasing
  /// the button or key elsewhere does not fire it.
  /// </summary>
  private bool hovered, mouseActived, keyActived;

  void Start()
  {
    textMesh = GetComponent<TextMesh>();
    defaultTxt = textMesh.text;
  }

  void Update ()
  {
    // This check runs before PlayOption in the same Update, so the frame that turns on acceptKey
    // cannot capture a key.
    if (GameManager.acceptKey && GameManager.selectOption == option && Input.anyKeyDown)
    {
      // Takes the first pressed key in KeyCode order; the break stops any later key pressed in the
      // same frame from overwriting it.
      foreach (KeyCode kcd in System.Enum.GetValues(typeof(KeyCode)))
      {
        if (Input.GetKeyDown(kcd))
        {
          GameManager.inputedKey = true;
          SetKey(kcd);
          break;
        }
      }
    }

    if (Input.GetMouseButtonDown(0) && !GameManager.acceptKey)
    {
      // The click only arms if it starts over this entry, and it never arms while a key is being
      // awaited.
      mouseActived = hovered ? true : false;
    }
    if (Input.GetMouseButtonUp(0))
    {
      if (mouseActived && hovered)
      {
        PlayOption();
      }
      mouseActived = false;
    }

    if (Input.GetKeyDown(KeyCode.Space) && !GameManager.acceptKey)
    {
      // Space arms this entry only when it is selected and the settings menu is open.
      keyActived = GameManager.selectOption == option && GameManager.nowMenu == Menu.settings ? true : false;
    }
    if (Input.GetKeyUp(KeyCode.Space))
    {
      if (keyActived && GameManager.selectOption == option && GameManager.nowMenu == Menu.settings)
      {
        PlayOption();
      }
      keyActived = false;
    }

    // The entry is white when unselected, light blue while it waits for a key, and yellow when it
    // is selected.
    if (GameManager.selectOption != option)
    {
      textMesh.color = new Color(1f, 1f, 1f);
    }
    else if (GameManager.acceptKey)
    {
      textMesh.color = new Color(0.5f, 0.9f, 1f);
    }
    else
    {
      textMesh.color = new Color(1f, 0.9f, 0.5f);
    }

    SetText();
  }

  public void SetText()
  {
    switch (option)
    {
      case Option.keyToJump:
        textMesh.text = defaultTxt + GameManager.jumpKey.ToString();
        break;

      case Option.keyToMoveLeft:
        textMesh.text = defaultTxt + GameManager.moveLKey.ToString();
        break;

      case Option.keyToMoveRight:
        textMesh.text = defaultTxt + GameManager.moveRKey.ToString();
        break;

      case Option.keyToShot:
        textMesh.text = defaultTxt + GameManager.shotKey.ToString();
        break;

      case Option.keyToPause:
        textMesh.text = defaultTxt + GameManager.pauseKey.ToString();
        break;

      case Option.keyToSelectMenu:
        textMesh.text = defaultTxt + GameManager.menuKey.ToString();
        break;

      case Option.infiniteLife:
        textMesh.text = defaultTxt + GameManager.infiniteLife.ToString();
        break;

      case Option.impossibleMode:
        textMesh.text = defaultTxt + GameManager.impossibleMode.ToString();
        break;
      
      case Option.cursorDisable:
        textMesh.text = defaultTxt + GameManager.cursorDisable.ToString();
        break;
      
      // The reset entry falls here and keeps its plain label.
      default:
        break;
    }
  }

  public void PlayOption()
  {
    switch (option)
    {
      // The five binding entries only open key capture; the new key arrives later through Update
      // and SetKey.
      case Option.keyToJump:
        GameManager.acceptKey = true;
        break;

      case Option.keyToMoveLeft:
        GameManager.acceptKey = true;
        break;

      case Option.keyToMoveRight:
        GameManager.acceptKey = true;
        break;

      case Option.keyToShot:
        GameManager.acceptKey = true;
        break;

      case Option.keyToPause:
        GameManager.acceptKey = true;
        break;

      case Option.keyToSelectMenu:
        // The order runs Arrow, WASD, IJKL and back: from IJKL, index 2 gives (2 + 1) % 3 = 0,
        // which is Arrow.
        GameManager.menuKey = (MenuKeys)(((int)GameManager.menuKey + 1) % 3);
        break;

      case Option.infiniteLife:
        GameManager.infiniteLife = !GameManager.infiniteLife;
        // Turning either mode on turns the other off, so the two are never on together; turning
        // one off leaves the other unchanged.
        if (GameManager.infiniteLife)
        {
          GameManager.impossibleMode = false;
        }
        break;

      case Option.impossibleMode:
        GameManager.impossibleMode = !GameManager.impossibleMode;
        if (GameManager.impossibleMode)
        {
          GameManager.infiniteLife = false;
        }
        break;
      
      case Option.cursorDisable:
        GameManager.cursorDisable = !GameManager.cursorDisable;
        break;

      case Option.reset:
        ResetOption();
        break;

      default:
        break;
    }
  }

  /// <summary>
  /// Restores the default bindings and clears all three toggles.
  /// </summary>
  public void ResetOption()
  {
    GameManager.jumpKey = KeyCode.W;
    GameManager.moveLKey = KeyCode.A;
    GameManager.moveRKey = KeyCode.D;
    GameManager.shotKey = KeyCode.Space;
    GameManager.pauseKey = KeyCode.Escape;
    GameManager.menuKey = MenuKeys.WASD;
    GameManager.infiniteLife = false;
    GameManager.impossibleMode = false;
    GameManager.cursorDisable = false;
  }

  /// <summary>
  /// Entries that are not key bindings ignore the key.
  /// </summary>
  public void SetKey(KeyCode key)
  {
    switch (option)
    {
      case Option.keyToJump:
        GameManager.jumpKey = key;
        break;

      case Option.keyToMoveLeft:
        GameManager.moveLKey = key;
        break;

      case Option.keyToMoveRight:
        GameManager.moveRKey = key;
        break;

      case Option.keyToShot:
        GameManager.shotKey = key;
        break;

      case Option.keyToPause:
        GameManager.pauseKey = key;
        break;

      default:
        break;
    }
  }

  public void OnMouseEnter()
  {
    // The mouse cannot take the selection during key capture, outside the settings menu, or while
    // the cursor is disabled.
    if (!GameManager.acceptKey && GameManager.nowMenu == Menu.settings && !GameManager.cursorDisable)
    {
      GameManager.selectOption = option;
      hovered = true;
    }
  }

  public void OnMouseExit()
  {
    // Only hovered is cleared, so the entry stays selected after the pointer leaves it.
    hovered = false;
  }
}
