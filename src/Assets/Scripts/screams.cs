/*
 * Holds ten scream clips; the scene fills every entry by index.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "screams", menuName = "screamssounds")]
public class screams : ScriptableObject
{
    public AudioClip[] screamsaudioclips = new AudioClip[10];
}
