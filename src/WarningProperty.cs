/*
 * Holds a warning's position and its show and hide times; t starts at 0 and is advanced by
 * WarningProcess.
 */
using UnityEngine;

public class WarningProperty
{
  public Vector3 pos;
  public float startDelay, endDelay, t;

  public WarningProperty(Vector3 pos, float startDelay, float endDelay)
  {
    this.pos = pos;
    this.startDelay = startDelay;
    this.endDelay = endDelay;
  }
}
