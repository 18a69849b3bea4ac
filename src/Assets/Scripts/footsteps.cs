/*
 * Asset created from the editor's asset menu that holds footstep audio clips, with eight empty
 * slots by default.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "footsteps", menuName = "footstepssounds")]
public class footsteps : ScriptableObject
{
    public AudioClip[] footstepssounds = new AudioClip[8];
}
