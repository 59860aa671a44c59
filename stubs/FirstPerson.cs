// Stand-in for the first-person asset: the player, its input and its weapon hold the values the scripts read.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints;
}

public class InputControl : MonoBehaviour { }

public class WeaponBehavior : MonoBehaviour
{
    public int bulletsLeft, ammo;
}
