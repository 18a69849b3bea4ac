/*
 * An empty script; the example reads only its enabled flag.
 */
using UnityEngine;

public class routine : MonoBehaviour
{
}
