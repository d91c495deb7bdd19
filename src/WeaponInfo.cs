/*
 * Plain data row describing a weapon, with WeaponID marked as the SimpleSQL primary key.
 */
using UnityEngine;

public class WeaponInfo
{
  [SimpleSQL.PrimaryKey]
  public int WeaponID { get; set; }
  public string WeaponName { get; set; }
  public float Damage { get; set; }
  public float Cost { get; set; }
  public float Weight { get; set; }
  public int WeaponTypeID { get; set; }
  public string WeaponTypeDescription { get; set; }
}
