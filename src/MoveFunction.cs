/*
 * Declares the shared enums that the scripts switch on. Option selects what a settings entry
 * edits, Menu gates settings input, Weapon picks the firing rule, and MenuKeys is cycled by its
 * index.
 */
using UnityEngine;

public enum MoveFunction
{
  outSin,
  outSin2,
  outExp,
  inExp,
  outBack
}

public enum Option
{
  keyToJump,
  keyToMoveLeft,
  keyToMoveRight,
  keyToShot,
  keyToPause,
  keyToSelectMenu,
  infiniteLife,
  impossibleMode,
  cursorDisable,
  reset
}

public enum Menu
{
  title,
  home,
  character,
  ready,
  explain,
  settings,
  pause,
  over,
  extra,
  toMainGame
}

public enum Weapon
{
  none,
  water,
  wind,
  sun,
  oil,
  coal
}

public enum BulletType
{
  fromHak,
  fromWarning,
  fall
}

public enum Button
{
  start,
  battle,
  settings,
  extra,
  coal,
  oil,
  sun,
  wind,
  water,
  fight,
  _continue,
  retryP,
  titleP,
  retryO,
  titleO,
  toMainGame,
  none
}

/// <summary>
/// OptionProcess cycles these members with (index + 1) % 3, so adding or reordering members changes
/// that cycle.
/// </summary>
public enum MenuKeys
{
  Arrow,
  WASD,
  IJKL
}

public enum Explain
{
  coal,
  oil,
  sun,
  wind,
  water
}
