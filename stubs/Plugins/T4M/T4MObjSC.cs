// Replaces the T4M terrain tool's T4MObjSC: the component marking a T4M terrain object.
using UnityEngine;

public class T4MObjSC : MonoBehaviour
{
}
