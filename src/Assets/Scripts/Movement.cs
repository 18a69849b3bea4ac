using UnityEngine;

public class Movement : MonoBehaviour
{
    [HideInInspector]
    public bool preesing_E;
    [HideInInspector]
    public bool preesing_R;
    [HideInInspector]
    public bool preesing_F;

    public void EDown()
    {
        preesing_E = true;
    }
    public void EUp()
    {
        preesing_E = false;
    }
    public void RDown()
    {
        preesing_R = true;
    }
    public void RUp()
    {
        preesing_R = false;
    }
    public void FDown()
    {
        preesing_F = true;
    }
    public void FUp()
    {
        preesing_F = false;
    }
}
