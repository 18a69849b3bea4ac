/*
 * A per-weapon size flag; the scene marks the knife small and the axe not.
 */
using UnityEngine;

public class weapondata : MonoBehaviour
{
    public bool smallweapon;
}
