/*
 * Holds one flag per button, E, R and F, which its Down method sets and its Up method clears so
 * other scripts can poll it; the tests call these pairs directly.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    [HideInInspector]
    public bool pressing_E;
    [HideInInspector]
    public bool pressing_R;
    [HideInInspector]
    public bool pressing_F;

    public void EDown()
    {
        pressing_E = true;
    }
    public void EUp()
    {
        pressing_E = false;
    }
    public void RDown()
    {
        pressing_R = true;
    }
    public void RUp()
    {
        pressing_R = false;
    }
    public void FDown()
    {
        pressing_F = true;
    }
    public void FUp()
    {
        pressing_F = false;
    }
}
