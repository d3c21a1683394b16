using UnityEngine;

/// <summary>
/// A tree or a rock that the player works: type 0 is a rock (pickaxe), 1 a tree (axe); value is the
/// number of strikes left, and a special rock gives coal.
/// </summary>
public class ObjectMng : MonoBehaviour
{
    public int type;
    public int value = 5;
    public bool isSpecial;
}
