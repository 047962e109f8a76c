/*
 * Holds a shot's position and its heading in radians, which WeaponProcess steps each frame.
 */
using UnityEngine;

public class WeaponProperty
{
  public Vector3 pos;
  public float angle;

  public WeaponProperty(Vector3 pos, float angle)
  {
    this.pos = pos;
    this.angle = angle;
  }
}
