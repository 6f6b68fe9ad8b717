using UnityEngine;

// The component on "SuperWeapon" that LevelManager sends ActivateBlast, ActivateSalvo and ActiveSuper.
// Its behaviour comes with the super-weapons issue; declared only.
public class SuperWeapons : MonoBehaviour
{
}
